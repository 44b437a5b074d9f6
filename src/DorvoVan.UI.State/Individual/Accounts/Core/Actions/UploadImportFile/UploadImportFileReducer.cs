/*
 * Fluxor reducer that moves ImportState's upload status to Uploading when an upload action is
 * dispatched, ignoring the action's payload.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public class UploadImportFileReducer : Reducer<ImportState, UploadImportFileAction> {
	public override ImportState Reduce(ImportState state, UploadImportFileAction action)
		=> state with { ImportFileUploadStatus = FileUploadStatus.Uploading };
}
