/*
 * Converts the remote set of social accounts into the local one. Each of the five networks is
 * mapped through the injected single-account adapter. Networks absent on the remote side stay
 * null, and local-to-remote conversion throws NotSupportedException.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class SocialAccountsAdapter : IAdapter<Models.SocialAccounts, API.Clients.BillingService.SocialAccounts>
{
    private readonly IAdapter<Models.SocialAccount, API.Clients.BillingService.SocialAccount> _accountAdapter;

    public SocialAccountsAdapter(IAdapter<Models.SocialAccount, API.Clients.BillingService.SocialAccount> accountAdapter)
    {
        _accountAdapter = accountAdapter;
    }
    
    public Models.SocialAccounts ToLocal(API.Clients.BillingService.SocialAccounts remote)
    {
        // The account adapter is called only for networks that are present. For example, a remote
        // value with only Twitter set yields a model with Twitter filled and four null networks.
        return new Models.SocialAccounts
        {
            Facebook = remote.Facebook is not null ? _accountAdapter.ToLocal(remote.Facebook) : null,
            Instagram = remote.Instagram is not null ? _accountAdapter.ToLocal(remote.Instagram) : null,
            Linkedin = remote.Linkedin is not null ? _accountAdapter.ToLocal(remote.Linkedin) : null,
            Twitter = remote.Twitter is not null ? _accountAdapter.ToLocal(remote.Twitter) : null,
            Youtube = remote.Youtube is not null ? _accountAdapter.ToLocal(remote.Youtube) : null
        };
    }

    public API.Clients.BillingService.SocialAccounts ToRemote(Models.SocialAccounts local)
    {
        throw new NotSupportedException();
    }
}
