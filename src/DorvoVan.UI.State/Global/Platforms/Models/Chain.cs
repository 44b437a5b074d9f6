/*
 * Immutable description of one blockchain network, including its identity, labels and logo URLs.
 * The using alias fixes which Blockchain enum the property refers to.
 */
using DorvoVan.Common;
using DorvoVan.UI.State.Features.Global.Assets.Enums;

namespace DorvoVan.UI.State.Features.Global.Platforms.Models;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

/// <summary>
/// As a record, two Chain instances compare equal when all their properties match, which matters
/// when chains are stored in sets.
/// </summary>
public record Chain
{
    #region Public Properties

    public Blockchain? Blockchain { get; init; }

    public SupportedPlatform? Platform { get; init; }

    public string? Name { get; init; }

    public string? ChainId { get; init; }

    public bool IsTestnet { get; init; }

    public bool IsAppchain { get; init; }

    public string? DbSchemaName { get; init; }

    public string? Label { get; init; }

    public string? CategoryLabel { get; init; }

    public string? LogoUrl { get; init; }

    public string? BlackLogoUrl { get; init; }

    public string? WhiteLogoUrl { get; init; }

    public DateTime? LastSeenAt { get; init; }

    #endregion
}
