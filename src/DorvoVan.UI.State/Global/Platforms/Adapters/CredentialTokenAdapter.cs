/*
 * Converts credential tokens between the local model and the TransactionsService client type by
 * copying only Key and Value. A null argument throws NullReferenceException.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;

namespace DorvoVan.UI.State.Features.Global.Platforms.Adapters;

internal class CredentialTokenAdapter : IAdapter<CredentialToken, API.Clients.TransactionsService.CredentialToken>
{
    public CredentialToken ToLocal(API.Clients.TransactionsService.CredentialToken remote) =>
        new()
        {
            Key = remote.Key,
            Value = remote.Value
        };


    public API.Clients.TransactionsService.CredentialToken ToRemote(CredentialToken local) =>
        new()
        {
            Key = local.Key,
            Value = local.Value
        };
}
