/*
 * Sets LoadingValue back to Loaded after EnableUserEditActionRequestFailed; every other
 * SupportState field is left unchanged.
 */
using Fluxor;
using DorvoVan.UI.State.Features.Support.Core.Store;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.EnableUserEdit;

public class EnableUserEditRequestFailedReducer : Reducer<SupportState, EnableUserEditActionRequestFailed>
{
    public override SupportState Reduce(SupportState state, EnableUserEditActionRequestFailed action)
    {
        return state with { LoadingValue = Infrastructure.Loading.Models.LoadingValue.Loaded };
    }
}
