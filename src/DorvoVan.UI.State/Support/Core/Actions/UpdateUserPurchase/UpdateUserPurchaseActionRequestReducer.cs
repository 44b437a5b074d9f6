/*
 * Sets the support state to Loading when a purchase update is requested, leaving the selected user
 * and every other field as they were.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.UpdateUserPurchase;

public class UpdateUserPurchaseActionRequestReducer : Reducer<SupportState, UpdateUserPurchaseActionRequest>
{
    #region Methods

    public override SupportState Reduce(SupportState state, UpdateUserPurchaseActionRequest action) =>
        state with { LoadingValue = LoadingValue.Loading };

    #endregion
}
