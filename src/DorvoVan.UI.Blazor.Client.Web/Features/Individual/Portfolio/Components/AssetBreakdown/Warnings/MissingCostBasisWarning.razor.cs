/*
 * Shows a warning icon linking to the missing-basis troubleshooting page, with a tooltip that
 * states how much of the asset lacks cost basis. Two state lookups feed it: the per-asset
 * missing-basis warnings, requested when the component initializes, and the per-asset overview,
 * requested only when the user hovers the icon. The tooltip shows a loader until both are loaded
 * and then renders the message from whichever amount is larger.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.SelectAssetWithMissingBasis;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdown.Warnings;

public class MissingCostBasisWarning : AssetBreakdownWarningBase
{
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// Null until an overview for this asset has been stored in state, which the hover handler
    /// triggers.
    /// </summary>
    private MissingBasisOverview? MissingBasisOverview => TransactionWarningsState.Value.MissingBasisOverviewForAsset
        .ContainsKey(AssetHoldingsEntry.AssetId)
        ? TransactionWarningsState.Value.MissingBasisOverviewForAsset[AssetHoldingsEntry.AssetId]
        : null;

    /// <summary>
    /// Null when the loaded warnings contain no inflow warning for this asset.
    /// </summary>
    private InflowMissingBasisWarning? InflowMissingBasisWarning => TransactionWarningsState.Value.MissingBasisWarnings
        .GetWarning<InflowMissingBasisWarning>(AssetHoldingsEntry.AssetId);

    /// <summary>
    /// Dispatches only when no overview entry exists yet, so repeated hovers do not request it
    /// again once an entry is present. The `false` flag is passed to the request as is.
    /// </summary>
    private void HandleMissingBasisTooltipMouseOver()
    {
        if (!TransactionWarningsState.Value.MissingBasisOverviewForAsset.ContainsKey(AssetHoldingsEntry.AssetId))
        {
            Dispatcher.Dispatch(new SelectAssetWithMissingBasisActionRequest(AssetHoldingsEntry.AssetId, false));
        }
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Skips the request when warnings for this asset are already in state, for example when
        // another instance of this component loaded them first.
        if (!TransactionWarningsState.Value.MissingBasisWarnings.WarningsByAssetId.ContainsKey(AssetHoldingsEntry.AssetId))
        {
            Dispatcher.Dispatch(new LoadMissingBasisWarningsActionRequest { AssetId = AssetHoldingsEntry.AssetId });
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Tooltip>(0);
        builder.AddComponentParameter(1, "WrapperClass", "flex-shrink-0 self-center");
        builder.AddComponentParameter(2, "Placement", Placement.Top);
        builder.AddComponentParameter(3, "OnMouseOver",
            EventCallback.Factory.Create<MouseEventArgs>(this, HandleMissingBasisTooltipMouseOver));
        // Sequence numbers 5–19 are used by `BuildTooltipContent`, so this fragment continues from
        // 20.
        builder.AddComponentParameter(4, "ContentRenderFragment", (RenderFragment)BuildTooltipContent);
        builder.AddComponentParameter(20, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<TextLink>(21);
            content.AddComponentParameter(22, "Class",
                "flex flex-row items-center justify-center rounded outline-none focus:outline-none w-5 h-5 text-warning-400 hover:text-warning:500 bg-warning-100 hover:bg-warning-200");
            content.AddComponentParameter(23, "Href", MissingBasisTroubleshootingRoute(AssetHoldingsEntry.AssetId));
            content.AddComponentParameter(24, "ChildContent", (RenderFragment)(link =>
            {
                link.OpenComponent<Icon>(25);
                link.AddComponentParameter(26, "Type", IconType.ExclamationTriangle);
                link.AddComponentParameter(27, "Size", Size.ExtraSmall);
                link.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildTooltipContent(RenderTreeBuilder builder)
    {
        // Both the overview and the warnings must report `Loaded`. If either is missing or still
        // loading, the horizontal loader below is rendered instead.
        if (MissingBasisOverview?.LoadingValue == LoadingValue.Loaded &&
            TransactionWarningsState.Value.MissingBasisWarnings.LoadingValue == LoadingValue.Loaded)
        {
            // The displayed amount is the larger of the inflow warning's `MaxAmountMissing` and
            // the overview `Total`. For example, 5 vs 3 shows 5, and 5 vs 7 shows 7. When there is
            // no inflow warning, the lifted comparison with null is false, so `Total` is used.
            BigDecimal? amountMissing = InflowMissingBasisWarning?.MaxAmountMissing > MissingBasisOverview.Total
                ? InflowMissingBasisWarning!.MaxAmountMissing
                : MissingBasisOverview.Total;

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "w-full md:w-[268px] whitespace-normal");
            builder.AddMarkupContent(7, "\nBased on your imported data, ");
            // The amount is formatted with the user's culture from `IndividualState`.
            builder.AddContent(8, amountMissing?.ToStringCustom("N0########", IndividualState.Value.CultureInfo));
            builder.AddContent(9, " ");
            builder.AddContent(10, Context.Asset?.DisplayName);
            builder.AddContent(11, " (");
            builder.AddContent(12, Context.Asset?.TickerSymbol);
            builder.AddMarkupContent(13, ") are missing cost basis.\n<br>\nTroubleshoot ");
            builder.OpenComponent<TextLink>(14);
            builder.AddComponentParameter(15, "Class", "text-base");
            builder.AddComponentParameter(16, "Href", MissingBasisTroubleshootingRoute(AssetHoldingsEntry.AssetId));
            builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(link => link.AddContent(18, "here.")));
            builder.CloseComponent();
            builder.CloseElement();
            return;
        }

        builder.OpenComponent<HorizontalLoader>(19);
        builder.CloseComponent();
    }
}
