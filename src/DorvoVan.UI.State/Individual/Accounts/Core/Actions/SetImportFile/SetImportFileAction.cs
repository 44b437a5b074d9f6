/*
 * Sets file upload status and progress on the import state. Both values are written together, so a
 * dispatch that sets only the status leaves progress at 0.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.SetImportFile;

public record SetImportFileAction
{
    public FileUploadStatus ImportFileUploadStatus { get; init; }
    public Guid? ImportFileUploadId { get; init; }
    public int ImportFileUploadProgress { get; init; }
}

/// <summary>
/// The reducer copies ImportFileUploadStatus and ImportFileUploadProgress; no other property of the
/// action is written to the state.
/// </summary>
public class SetImportFileReducer : Reducer<ImportState, SetImportFileAction>
{
    public override ImportState Reduce(ImportState state, SetImportFileAction action)
    {
        return state with
        {
            ImportFileUploadStatus = action.ImportFileUploadStatus,
            ImportFileUploadProgress = action.ImportFileUploadProgress
        };
    }
}
