/*
 * Renders one asset's missing-cost-basis warnings as a collapsible section of cards, reading them
 * from the injected transaction-warnings state. Warnings are looked up by AssetId and sorted by
 * descending severity, and ComponentForWarning pairs each warning type with a card content
 * component type. Two private flags track whether the whole section and the card list are
 * expanded. Each toggle flips its flag and passes the new value to the parent through its
 * callback. The link text, icon and CSS class properties are all derived from those flags and the
 * warning count.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Troubleshooting;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;
using DorvoVan.UI.Blazor.Components.Common;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;

public partial class TroubleshootingSection : StatefulComponent
{
    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Parameter]
    public required string AssetId { get; set; }

    [Parameter]

    public AnimationDuration AnimationDuration { get; set; } = AnimationDuration.Duration300;

    [Parameter]
    public EventCallback<bool> CardSectionExpandedChanged { get; set; }

    [Parameter]
    public EventCallback<bool> MainSectionExpandedChanged { get; set; }

    /// <summary>
    /// Number of cards the "See more" logic treats as the default; with 5 warnings the link reads
    /// "See 2 more".
    /// </summary>
    private const int DefaultWarningCardsCount = 3;

    private bool _mainSectionExpanded = true;

    private bool _cardSectionExpanded = false;

    /// <summary>
    /// Expression-bodied, so a new dictionary is built on every access; a warning type not listed
    /// here has no entry.
    /// </summary>
    private static IDictionary<Type, Type> ComponentForWarning => new Dictionary<Type, Type>
    {
        { typeof(UnmappedTransactionsWarning), typeof(UnmappedTransactionsContent) },
        { typeof(InflowMissingBasisWarning), typeof(InflowMissingBasisContent) },
        { typeof(EmptyPlatformAccountWarning), typeof(EmptyPlatformContent) },
        { typeof(DuplicateBlockchainAddressWarning), typeof(DuplicateBlockchainAddressContent) },
        {
            typeof(DuplicateDataWarning),
            typeof(DuplicateDataContent)
        },
        { typeof(ImportLimitationWarning), typeof(ImportLimitationWarningContent) },
        { typeof(ReviewDepositsWarning), typeof(ReviewDepositsWarningContent) }
    };

    /// <summary>
    /// Falls back to an empty list when the asset has no entry or its entry is null; recomputed and
    /// re-sorted on every access, including each read of TotalWarningCardsCount.
    /// </summary>
    private IImmutableList<IWarning> Warnings =>
        TransactionWarningsState.Value.MissingBasisWarnings.WarningsByAssetId.TryGetValue(AssetId, out var warnings) &&
        warnings is not null
            ? warnings.OrderByDescending(w => w.Severity).ToImmutableList()
            : ImmutableList<IWarning>.Empty;

    private int TotalWarningCardsCount => Warnings.Count;

    private LoadingValue LoadingValue => TransactionWarningsState.Value.MissingBasisWarnings.LoadingValue;

    /// <summary>
    /// The link is hidden while the main section is collapsed, and also when there are three or
    /// fewer warnings.
    /// </summary>
    private bool ExpandCardsLinkVisible => _mainSectionExpanded && TotalWarningCardsCount > DefaultWarningCardsCount;

    /// <summary>
    /// Assumes ExpandCardsLinkVisible is true; with 3 or fewer warnings this text would show zero
    /// or a negative count.
    /// </summary>
    private string CardSectionExpandText => _cardSectionExpanded
        ? "See Less"
        : $"See {TotalWarningCardsCount - DefaultWarningCardsCount} more";

    private string MainSectionExpandText => _mainSectionExpanded
        ? "Hide Section"
        : "Show Section";

    private IconType MainSectionIconType => _mainSectionExpanded
        ? IconType.DownChevronLarge
        : IconType.UpChevronLarge;

    private void ToggleMainSectionExpand()
    {
        _mainSectionExpanded = !_mainSectionExpanded;
        // The parent gets the value after the flip, so false means the section is now hidden.
        MainSectionExpandedChanged.InvokeAsync(_mainSectionExpanded);
    }

    private void ToggleCardSectionExpand()
    {
        _cardSectionExpanded = !_cardSectionExpanded;
        CardSectionExpandedChanged.InvokeAsync(_cardSectionExpanded);
    }

    private string WrapperCommonClass => "mt-6 overflow-x-hidden";

    /// <summary>
    /// When collapsed, the extra -mb-6 is appended to the common classes.
    /// </summary>
    private string WrapperClass => _mainSectionExpanded
        ? WrapperCommonClass
        : "mt-6 overflow-x-hidden -mb-6";

    /// <summary>
    /// The animation class is picked from the Attributes maps by the AnimationDuration parameter
    /// (300 by default).
    /// </summary>
    private string CardsWrapperHeightClass => _mainSectionExpanded
        ? "h-full " + Attributes.ExpandAnimation[AnimationDuration]
        : Attributes.CollapseAnimation[AnimationDuration];

    /// <summary>
    /// Bottom margin: mb-4 when all cards are expanded, mb-3 when collapsed but the link shows, and
    /// mb-2 otherwise.
    /// </summary>
    private string CardsWrapperSpacingClass => _cardSectionExpanded
        ? "mb-4"
        : ExpandCardsLinkVisible
            ? "mb-3"
            : "mb-2";

    private string CardsWrapperClass =>
        CardsWrapperHeightClass + " " + CardsWrapperSpacingClass +
        " grid grid-cols-1 md:grid-cols-2 lg:grid-cols-3 mt-6 gap-6 overflow-hidden";
}
