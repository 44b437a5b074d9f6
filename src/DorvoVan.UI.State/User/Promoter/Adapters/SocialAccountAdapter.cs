/*
 * Maps one remote social account to the local model by copying its Url. Converting back is
 * unsupported and throws.
 */
using DorvoVan.UI.State.Abstractions;
using SocialAccount = DorvoVan.UI.API.Clients.BillingService.SocialAccount;
using SocialAccountModel = DorvoVan.UI.State.Features.User.Promoter.Models.SocialAccount;

namespace DorvoVan.UI.State.Features.User.Promoter.Adapters;

public class SocialAccountAdapter : IAdapter<SocialAccountModel, SocialAccount>
{
    public SocialAccountModel ToLocal(SocialAccount remote)
    {
        // Url is the only value carried over.
        return new SocialAccountModel { Url = remote.Url };
    }

    public SocialAccount ToRemote(SocialAccountModel local)
    {
        throw new NotSupportedException();
    }
}
