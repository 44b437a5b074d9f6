/*
 * Ends loading after a failed agent lookup by setting LoadingValue back to Loaded, leaving every
 * other part of the support state unchanged.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectAgent;

public class SelectAgentRequestFailedReducer : Reducer<SupportState, SelectAgentActionRequestFailed>
{
    #region Methods

    public override SupportState Reduce(SupportState state, SelectAgentActionRequestFailed action) =>
        state with { LoadingValue = LoadingValue.Loaded };

    #endregion
}
