/*
 * Ends loading after a failed purchase update by setting LoadingValue back to Loaded; the selected
 * user and the rest of the support state are kept.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.UpdateUserPurchase;

public class UpdateUserPurchaseActionRequestFailedReducer : Reducer<SupportState, UpdateUserPurchaseActionRequestFailed>
{
    #region Methods

    public override SupportState Reduce(SupportState state, UpdateUserPurchaseActionRequestFailed action) =>
        state with { LoadingValue = LoadingValue.Loaded };

    #endregion
}
