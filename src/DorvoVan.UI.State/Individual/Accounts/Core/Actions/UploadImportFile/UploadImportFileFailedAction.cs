/*
 * Data-free marker action that sets the upload status to failed.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public record UploadImportFileFailedAction;
