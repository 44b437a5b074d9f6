/*
 * Converts the user service's authentication method into the local record by copying Email, Key
 * and Provider field for field, so both carry identical values.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Models;
using RemoteModels = DorvoVan.UI.API.Clients.UserService;

namespace DorvoVan.UI.State.Features.User.Core.Adapters;

public class AuthenticationMethodAdapter : IAdapter<AuthenticationMethod, RemoteModels.AuthenticationMethod>
{
    public AuthenticationMethod ToLocal(RemoteModels.AuthenticationMethod remote)
    {
        return new AuthenticationMethod
        {
            Email = remote.Email,
            Key = remote.Key,
            Provider = remote.Provider
        };
    }

    public RemoteModels.AuthenticationMethod ToRemote(AuthenticationMethod local)
    {
        throw new NotImplementedException();
    }
}
