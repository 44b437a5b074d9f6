/*
 * Shows or hides the import overview popup by copying the requested visibility into
 * ImportTokenState, leaving everything else unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportOverview;

public record UpdateImportOverviewVisibilityAction(bool Visible);

public class UpdateImportOverviewReducer : Reducer<ImportTokenState, UpdateImportOverviewVisibilityAction>
{
    public override ImportTokenState Reduce(ImportTokenState state, UpdateImportOverviewVisibilityAction action)
    {
        return
            state with
            {
                ImportOverviewPopupVisible = action.Visible
            };
    }
}
