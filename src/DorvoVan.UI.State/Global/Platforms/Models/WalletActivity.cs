/*
 * Record pairing a wallet address with an optional update time and a set of Chain records.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Global.Platforms.Models;

public record WalletActivity
{
    #region Public properties
    
    public DateTime? UpdatedAt { get; init; }

    public string? Address { get; init; }

    public IImmutableSet<Chain>? Chains { get; init; }

    #endregion
}
