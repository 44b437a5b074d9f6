/*
 * Marks SupportState as Loading as soon as an EnableUserEditActionRequest is dispatched, before
 * the effect navigates.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Support.Core.Store;


namespace DorvoVan.UI.State.Features.Support.Core.Actions.EnableUserEdit;

public class EnableUserEditRequestReducer : Reducer<SupportState, EnableUserEditActionRequest>
{
    public override SupportState Reduce(SupportState state, EnableUserEditActionRequest action)
    {
        return state with { LoadingValue = Infrastructure.Loading.Models.LoadingValue.Loading };
    }
}
