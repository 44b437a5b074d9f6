/*
 * Sets LoadingValue to Loading when a delete is requested; the effect's follow-up action later
 * sets it back to Loaded.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.DeleteUser;

public class DeleteUserActionRequestReducer : Reducer<SupportState, DeleteUserActionRequest>
{
    public override SupportState Reduce(SupportState state, DeleteUserActionRequest action)
    {
        return state with { LoadingValue = Infrastructure.Loading.Models.LoadingValue.Loading };
    }
}
