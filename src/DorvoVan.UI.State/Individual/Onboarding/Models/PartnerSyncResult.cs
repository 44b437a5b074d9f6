/*
 * Describes one partner platform's import status and ids, and derives the badge text and badge
 * style shown for that status.
 */
namespace DorvoVan.UI.State.Features.Individual.Onboarding.Models;

using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.Common.Enums;

public record PartnerSyncResult
{
    public PartnerSyncStatus Status { get; init; }
    public int? PlatformId { get; init; }
    public Guid? ImportTokenId { get; init; }
    public Guid? PlatformAccountId { get; init; }

    /// <summary>
    /// Each known status has its own label. A status not listed here yields null, so callers must
    /// allow for no text.
    /// </summary>
    public string? BadgeText
        => Status switch
        {
            PartnerSyncStatus.Syncing => "import in progress...",
            PartnerSyncStatus.RequiresRelinking => "need to re-link account",
            PartnerSyncStatus.NotSupported => "no auto import",
            PartnerSyncStatus.AlreadySynced => "import complete",
            _ => null
        };

    /// <summary>
    /// RequiresRelinking and NotSupported both show as warnings. An unlisted status falls back to
    /// Informative, the same as Syncing.
    /// </summary>
    public DisplayType BadgeDisplayType
        => Status switch
        {
            PartnerSyncStatus.Syncing => DisplayType.Informative,
            PartnerSyncStatus.RequiresRelinking => DisplayType.Warning,
            PartnerSyncStatus.NotSupported => DisplayType.Warning,
            PartnerSyncStatus.AlreadySynced => DisplayType.Positive,
            _ => DisplayType.Informative
        };
}
