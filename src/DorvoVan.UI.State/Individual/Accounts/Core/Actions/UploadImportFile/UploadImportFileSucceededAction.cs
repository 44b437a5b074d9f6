/*
 * Data-free marker action signalling that an import file upload succeeded.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public record UploadImportFileSucceededAction;
