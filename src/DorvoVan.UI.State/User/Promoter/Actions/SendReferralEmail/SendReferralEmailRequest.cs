/*
 * Starts the referral-email flow; SendReferralEmailEffect and SendReferralEmailRequestReducer both
 * react to it.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;

public record SendReferralEmailRequest
{
    public IImmutableList<string> EmailAddresses { get; init; } = ImmutableList<string>.Empty;
    /// <summary>
    /// The name is saved only when both FirstName and LastName are non-empty.
    /// </summary>
    public string? FirstName { get; init; } = string.Empty;
    public string? LastName { get; init; } = string.Empty;
}
