/*
 * Marks the support state as Loading as soon as an agent-select request is dispatched, before the
 * effect performs the lookup.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectAgent;

public class SelectAgentRequestReducer : Reducer<SupportState, SelectAgentActionRequest>
{
    #region Methods

    public override SupportState Reduce(SupportState state, SelectAgentActionRequest action) =>
        state with { LoadingValue = LoadingValue.Loading };

    #endregion
}
