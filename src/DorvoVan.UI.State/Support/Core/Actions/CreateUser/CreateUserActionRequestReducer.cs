/*
 * Reducers for SupportState loading on user creation. The request sets LoadingValue to Loading,
 * and the failure action sets it to Loaded. Each reducer copies the state with a with-expression
 * and changes nothing else.
 */
using DorvoVan.UI.State.Features.Support.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.CreateUser;

public class CreateUserActionRequestReducer : Reducer<SupportState, CreateUserActionRequest>
{
    public override SupportState Reduce(SupportState state, CreateUserActionRequest action)
    {
        return state with 
        { 
            LoadingValue = LoadingValue.Loading 
        };
    }
}

public class CreateUserActionRequestFailedReducer
    : Reducer<SupportState, CreateUserActionRequestFailed>
{
    public override SupportState Reduce(
        SupportState state, CreateUserActionRequestFailed action)
        => state with
        {
            LoadingValue = LoadingValue.Loaded
        };
}
