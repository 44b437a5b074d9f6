/*
 * Fluxor reducer that sets ImportState's upload status to UploadFailed through a "with" copy,
 * leaving all other state untouched.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public class UploadImportFileFailedReducer : Reducer<ImportState, UploadImportFileFailedAction> {
	public override ImportState Reduce(ImportState state, UploadImportFileFailedAction action)
		=> state with { ImportFileUploadStatus = FileUploadStatus.UploadFailed };
}
