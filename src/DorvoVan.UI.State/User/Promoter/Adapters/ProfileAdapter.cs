/*
 * Maps a billing-service profile to the local Profile model, assigning contact and presentation
 * fields directly and passing the nested social accounts block to an injected adapter.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Promoter.Models;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class ProfileAdapter : IAdapter<Profile, API.Clients.BillingService.Profile> {
    public ProfileAdapter(IAdapter<SocialAccounts, API.Clients.BillingService.SocialAccounts> socialAccountsAdapter) {
        _socialAccountsAdapter = socialAccountsAdapter;
    }

    private readonly IAdapter<SocialAccounts, API.Clients.BillingService.SocialAccounts> _socialAccountsAdapter;

    /// <summary>
    /// SocialAccounts is the only nested value; when the remote has none it stays null instead of
    /// being converted, so readers of Profile must allow for that.
    /// </summary>
    public Profile ToLocal(API.Clients.BillingService.Profile remote) {
        return new Profile {
            Id = remote.Id,
            PaypalEmail = remote.PaypalEmail,
            FirstName = remote.FirstName,
            LastName = remote.LastName,
            Description = remote.Description,
            Website = remote.Website,
            AvatarUrl = remote.AvatarUrl,
            SocialAccounts = remote.SocialAccounts != null ? _socialAccountsAdapter.ToLocal(remote.SocialAccounts) : null
        };
    }
}
