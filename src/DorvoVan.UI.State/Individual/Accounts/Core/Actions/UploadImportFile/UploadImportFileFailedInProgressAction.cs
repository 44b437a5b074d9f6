/*
 * Data-free marker action that sets the upload status to failed-in-progress.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public record UploadImportFileFailedInProgressAction;
