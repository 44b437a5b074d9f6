/*
 * Fluxor reducer that records a failed-in-progress upload by copying ImportState with only its
 * upload status changed.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public class UploadImportFileFailedInProgressReducer : Reducer<ImportState, UploadImportFileFailedInProgressAction> {
	/// <summary>
	/// The non-destructive "with" copy keeps every other ImportState value unchanged, and the
	/// action's empty payload is ignored.
	/// </summary>
	public override ImportState Reduce(ImportState state, UploadImportFileFailedInProgressAction action)
		=> state with { ImportFileUploadStatus = FileUploadStatus.UploadFailedInProgress };
}
