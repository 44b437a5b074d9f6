/*
 * Ends loading after a failed individual lookup by setting LoadingValue back to Loaded, leaving
 * every other part of the support state unchanged.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectIndividual;

public class SelectIndividualRequestFailedReducer : Reducer<SupportState, SelectIndividualActionRequestFailed>
{
    #region Methods

    public override SupportState Reduce(SupportState state, SelectIndividualActionRequestFailed action) =>
        state with { LoadingValue = LoadingValue.Loaded };

    #endregion
}
