/*
 * Names the kinds of credential an account can hold, each tagged with a lowercase hyphenated
 * Description string.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;

using System.ComponentModel;

/// <summary>
/// Members have implicit values from 0 in declaration order, so reordering or inserting one changes
/// the numbers of those after it.
/// </summary>
public enum CredentialTokenKeys
{
    [Description("api-key")]
    ApiKey,

    [Description("api-secret")]
    ApiSecret,

    [Description("api-passphrase")]
    ApiPassphrase,

    [Description("api-user-id")]
    UserId,

    [Description("organization-id")]
    OrganizationId,

    [Description("oauth-access-token")]
    OAuthAccessToken,

    [Description("oauth-refresh-token")]
    OAuthRefreshToken,

    [Description("blockchain-address")]
    BlockchainAddress,
}
