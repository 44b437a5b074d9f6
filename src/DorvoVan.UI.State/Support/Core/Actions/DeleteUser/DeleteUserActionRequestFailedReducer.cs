/*
 * After a failed delete, sets only LoadingValue back to Loaded. The selected user and the error
 * flag are left as they were.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser;

public class DeleteUserActionRequestFailedReducer : Reducer<SupportState, DeleteUserActionRequestFailed>
{
    public override SupportState Reduce(SupportState state, DeleteUserActionRequestFailed action)
    {
        return state with { LoadingValue = Infrastructure.Loading.Models.LoadingValue.Loaded };
    }
}
