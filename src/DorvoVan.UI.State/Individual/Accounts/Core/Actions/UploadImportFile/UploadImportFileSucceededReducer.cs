/*
 * Sets the import file upload status to Uploaded when an upload succeeds.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public class UploadImportFileSucceededReducer : Reducer<ImportState, UploadImportFileSucceededAction>
{
    public override ImportState Reduce(ImportState state, UploadImportFileSucceededAction action)
    {
        // Progress and all other import state fields are left as they were.
        return state with {ImportFileUploadStatus = FileUploadStatus.Uploaded};
    }
}
