/*
 * Describes a warning that a blockchain address appears more than once, linked to the platform
 * accounts in PlatformAccountIds. By default it is shown as a medium-severity modal, and it offers
 * a shortened form of the address for display.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.Common.Enums;
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record DuplicateBlockchainAddressWarning : IWarning
{
    public WarningSeverity Severity { get; init; } = WarningSeverity.Medium;
    public DisplayType DisplayType { get; init; } = DisplayType.Modal;
    public IconType IconType => IconType.DuplicateImportIcon;
    public string DisplayName { get; init; } = string.Empty;
    public string Id { get; init; } = string.Empty;

    public string BlockchainAddress { get; init; } = string.Empty;

    public string ShortenedBlockchainAddress
    {
        get
        {
            // Addresses of 16 characters or fewer come back unchanged. Longer ones keep their
            // first 6 and last 4 characters around "...". For example, a 42-character address
            // becomes 13 characters.
            if (BlockchainAddress.Length <= 16)
            {
                return this.BlockchainAddress;
            }

            var prefix = BlockchainAddress.Substring(0, 6);
            var suffix = "...";
            var lastFour = BlockchainAddress[^4..];
            return $"{prefix}{suffix}{lastFour}";
        }
    }

    /// <summary>
    /// This uses set rather than init, so the account set can be replaced after the warning is
    /// created.
    /// </summary>
    public ImmutableHashSet<Guid> PlatformAccountIds { get; set; } = ImmutableHashSet<Guid>.Empty;
}
