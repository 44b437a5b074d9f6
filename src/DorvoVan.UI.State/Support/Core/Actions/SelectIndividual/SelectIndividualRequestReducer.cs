/*
 * Marks the support state as Loading as soon as an individual-select request is dispatched, before
 * the effect performs the lookup.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectIndividual;

public class SelectIndividualRequestReducer : Reducer<SupportState, SelectIndividualActionRequest>
{
    #region Methods

    public override SupportState Reduce(SupportState state, SelectIndividualActionRequest action) =>
        state with { LoadingValue = LoadingValue.Loading };

    #endregion
}
