/*
 * Converts the user service's authentication provider into the local model, one field per
 * property.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Models;
using RemoteModels = DorvoVan.UI.API.Clients.UserService;

namespace DorvoVan.UI.State.Features.User.Core.Adapters;

public class AuthenticationProviderAdapter : IAdapter<AuthenticationProvider, RemoteModels.AuthenticationProvider>
{
    public AuthenticationProvider ToLocal(RemoteModels.AuthenticationProvider remote)
    {
        return new AuthenticationProvider
        {
            DisplayName = remote.DisplayName,
            Provider = remote.Key,
            Enabled = remote.Enabled
        };
    }

    public RemoteModels.AuthenticationProvider ToRemote(AuthenticationProvider local)
    {
        throw new NotImplementedException();
    }
}
