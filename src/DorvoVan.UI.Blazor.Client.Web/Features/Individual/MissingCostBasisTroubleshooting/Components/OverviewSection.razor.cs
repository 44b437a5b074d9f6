/*
 * Renders a three-card grid summarizing missing cost basis for the asset named by AssetId: the
 * total amount missing, the potential impact, and the first disposal or inflow that lacks basis.
 * Every value is a computed property that reads the injected Fluxor states when it is accessed, so
 * nothing is cached between renders. While the asset's overview is not loaded, each card shows a
 * skeleton in place of its value. The third card can show a View link that passes the transaction
 * id to a cascading callback, and the link is disabled while row-number or transaction-list data
 * is loading.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Blazor.Components.Common.Typography;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components;

public class OverviewSection : StatefulComponent
{
    private const string OverviewItemWrapperClasses = "flex items-center bg-white border rounded px-4 py-3.5 gap-x-3";
    private const string OverviewItemImageClasses =
        "flex flex-shrink-0 items-center justify-center my-auto rounded-full overflow-hidden bg-gray-100 h-12 w-12 text-gray-700";

    private const string OverviewItemHeaderClasses =
        "mb-2 flex items-center text-lg font-normal text-gray-900 cursor-default";

    private const string OverviewItemDescriptionClasses = "text-xl font-semibold text-gray-950";

    /// <summary>
    /// Shared by every header tooltip. Tooltip renders it as its child content, so its sequence
    /// numbers 0–2 do not clash with this component's own.
    /// </summary>
    private static readonly RenderFragment InfoIcon = builder =>
    {
        builder.OpenComponent<Icon>(0);
        builder.AddComponentParameter(1, "Type", IconType.QuestionMarkCircle);
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.CloseComponent();
    };

    [Inject] public required IState<AssetsState> AssetsState { get; set; }

    [Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject] public required IState<TransactionMetadataState> TransactionMetadataState { get; set; }

    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }

    [CascadingParameter(Name = "HandleScrollToTransaction")]
    public EventCallback<long> HandleScrollToTransaction { get; set; }

    [Parameter] public required string AssetId { get; set; }

    /// <summary>
    /// Later uses go through Asset?.TickerSymbol, so a null asset prints an empty ticker instead of
    /// throwing.
    /// </summary>
    private DorvoVan.UI.State.Features.Global.Assets.Models.Asset Asset => AssetsState.Value.GetAsset(AssetId);

    /// <summary>
    /// Also true when the asset has no overview entry at all, because null is never equal to
    /// Loaded, so a missing entry shows skeletons.
    /// </summary>
    private bool OverviewValuesLoading => MissingBasisOverview?.LoadingValue != LoadingValue.Loaded;

    private bool DisposalMissingBasis => MissingBasisOverview?.HasValue ?? false;

    private bool InflowMissingBasis => InflowMissingBasisWarning?.HasValue ?? false;

    /// <summary>
    /// The disposal id wins, and the inflow warning's id is used only when there is no overview or
    /// it has no first disposal id. This fallback does not consult DisposalMissingBasis.
    /// </summary>
    private long? MissingBasisTransactionId =>
        MissingBasisOverview?.FirstDisposalTransactionId ?? InflowMissingBasisWarning?.TransactionId;

    /// <summary>
    /// Uses the same disposal-then-inflow fallback as MissingBasisTransactionId.
    /// </summary>
    private DateTimeOffset? MissingBasisTimestamp =>
        MissingBasisOverview?.FirstDisposalDate ?? InflowMissingBasisWarning?.TransactionTimestamp;

    /// <summary>
    /// Disposal takes precedence over inflow. When neither is set the header reads "First  With
    /// Missing Basis".
    /// </summary>
    private string MissingBasisName => DisposalMissingBasis ? "Disposal" : InflowMissingBasis ? "Inflow" : string.Empty;

    /// <summary>
    /// Falls back to the disposal text when neither flag is set, so the tooltip is never empty.
    /// </summary>
    private string MissingBasisTooltipContent => DisposalMissingBasis
        ? DisposalTooltipContent
        : InflowMissingBasis
            ? InflowTooltipContent
            : DisposalTooltipContent;

    private InflowMissingBasisWarning? InflowMissingBasisWarning => TransactionWarningsState.Value.MissingBasisWarnings
        .GetWarning<InflowMissingBasisWarning>(AssetId);

    /// <summary>
    /// ContainsKey is checked first so a missing asset yields null instead of indexing an absent
    /// key.
    /// </summary>
    private MissingBasisOverview? MissingBasisOverview =>
        TransactionWarningsState.Value.MissingBasisOverviewForAsset.ContainsKey(AssetId)
            ? TransactionWarningsState.Value.MissingBasisOverviewForAsset[AssetId]
            : null;

    private BigDecimal? MissingBasisAmount
    {
        get
        {
            // Shows the larger of the inflow's maximum and the overview total. For example, an
            // inflow maximum of 5 against a total of 3 gives 5, and 2 against 3 gives 3. When the
            // comparison is not true, ties included, Total is returned.
            return InflowMissingBasisWarning?.MaxAmountMissing > MissingBasisOverview?.Total
                ? InflowMissingBasisWarning?.MaxAmountMissing
                : MissingBasisOverview?.Total;
        }
    }

    /// <summary>
    /// Covers both loads that scrolling to a transaction depends on. RenderViewTransactionContent
    /// shows a spinner only for the first of them.
    /// </summary>
    private bool ViewTransactionDisabled =>
        TransactionMetadataState.Value.TransactionRowNumberLoadingValue == LoadingValue.Loading
        || TransactionWarningsState.Value.TransactionsListLoadingValue == LoadingValue.Loading;

    private string TotalSectionTooltipContext =>
        $"The total amount of {Asset?.TickerSymbol} that has missing cost basis based on all of your imported data.";

    private string DisposalTooltipContent =>
        $"The first detected disposal of {Asset?.TickerSymbol} with missing cost basis based on your imported data.";

    private string InflowTooltipContent =>
        $"The first detected inflow of {Asset?.TickerSymbol} with missing cost basis based on your imported data.";

    /// <summary>
    /// An id that is null or 0 makes the click do nothing and return a completed task. The render
    /// method also hides the link unless the id is above 0.
    /// </summary>
    private Task HandleViewTransactionClick()
    {
        return MissingBasisTransactionId is not (null or 0) ? HandleScrollToTransaction.InvokeAsync(MissingBasisTransactionId.Value) : Task.CompletedTask;
    }

    /// <summary>
    /// When the link is enabled the disabled class is null, and the interpolation just leaves a
    /// leading space.
    /// </summary>
    private string ViewTransactionClass => $"{ViewTransactionDisabledClass} text-lg font-semibold inline-block";

    private string? ViewTransactionDisabledClass => ViewTransactionDisabled ? "opacity-50 !cursor-default" : null;

    private Underline ViewTransactionUnderline => ViewTransactionDisabled ? Underline.Off : Underline.Normal;

    /// <summary>
    /// Sequence numbers are fixed literals, and Blazor relies on them to diff renders. Each helper
    /// uses a block starting at the number it is given: AddOverviewIcon and AddHeaderTooltip use
    /// sequence to sequence+4, and AddValueSkeleton uses sequence to sequence+2. For example, the
    /// icon at 4 uses 4–8 and the next element starts at 10. New content must keep clear of these
    /// ranges.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "grid grid-cols-1 md:grid-cols-2 lg:grid-cols-3 mt-6 gap-6");

        // Total amount with missing basis
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", OverviewItemWrapperClasses);
        AddOverviewIcon(builder, 4, IconType.Coins);
        builder.OpenElement(10, "div");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", OverviewItemHeaderClasses);
        builder.AddContent(13, "Total ");
        builder.AddContent(14, Asset?.TickerSymbol);
        builder.AddContent(15, " With Missing Basis ");
        AddHeaderTooltip(builder, 16, TotalSectionTooltipContext);
        builder.CloseElement();
        // Each card makes the same loading check, so all three values switch from skeleton to
        // content together.
        if (OverviewValuesLoading)
        {
            AddValueSkeleton(builder, 24);
        }
        else
        {
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", OverviewItemDescriptionClasses);
            // Formatted with the user's culture. If the amount is null, the value line shows only
            // the ticker.
            builder.AddContent(29, MissingBasisAmount?.ToStringCustom("N0########", IndividualState.Value.CultureInfo));
            builder.AddContent(30, " ");
            builder.AddContent(31, Asset?.TickerSymbol);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        // Potential impact
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", OverviewItemWrapperClasses);
        AddOverviewIcon(builder, 35, IconType.ChartBar);
        builder.OpenElement(41, "div");
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", OverviewItemHeaderClasses);
        builder.AddContent(44, "Potential Impact ");
        AddHeaderTooltip(builder, 45,
            "The potential impact to your overall gains and losses as a result of $0 cost basis disposals.");
        builder.CloseElement();
        if (OverviewValuesLoading)
        {
            AddValueSkeleton(builder, 53);
        }
        else
        {
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", OverviewItemDescriptionClasses);
            // A missing overview or missing impact renders an empty value line.
            builder.AddContent(58,
                MissingBasisOverview?.PotentialImpact?.ToLocalCurrency(IndividualState.Value.CultureInfo, 2));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        // First transaction with missing basis
        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", OverviewItemWrapperClasses);
        AddOverviewIcon(builder, 62, IconType.Calendar);
        builder.OpenElement(68, "div");
        builder.OpenElement(69, "div");
        builder.AddAttribute(70, "class", OverviewItemHeaderClasses);
        builder.AddContent(71, "First ");
        builder.AddContent(72, MissingBasisName);
        builder.AddContent(73, " With Missing Basis ");
        AddHeaderTooltip(builder, 74, MissingBasisTooltipContent);
        builder.CloseElement();
        if (OverviewValuesLoading)
        {
            AddValueSkeleton(builder, 82);
        }
        else
        {
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", OverviewItemDescriptionClasses);
            // The default DateTimeOffset counts as absent, so an unset date is skipped rather than
            // printed as the minimum date.
            if (MissingBasisTimestamp is { } timestamp && timestamp != default)
            {
                builder.OpenElement(87, "span");
                // The date uses a fixed pattern, while the time that follows uses the culture's
                // short time pattern "t" in a lighter style.
                builder.AddContent(88, timestamp.ToString("MMM dd, yyyy", IndividualState.Value.CultureInfo));
                builder.CloseElement();
                builder.AddContent(89, " ");
                builder.OpenElement(90, "span");
                builder.AddAttribute(91, "class", "text-gray-800 text-xl font-normal");
                builder.AddContent(92, timestamp.ToString("t", IndividualState.Value.CultureInfo));
                builder.CloseElement();
                builder.AddContent(93, " ");
                // The non-breaking-space span adds spacing between the time and the View link.
                builder.AddMarkupContent(94, "<span>&nbsp;</span>");
            }

            // A null id compares as false here, so the link appears only for a positive id.
            if (MissingBasisTransactionId > 0)
            {
                builder.OpenComponent<TextLink>(95);
                builder.AddComponentParameter(96, "Class", ViewTransactionClass);
                builder.AddComponentParameter(97, "Underline", ViewTransactionUnderline);
                // Passing this as the receiver lets Blazor re-render this component after the
                // handler completes.
                builder.AddComponentParameter(98, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, HandleViewTransactionClick));
                builder.AddComponentParameter(99, "Disabled", ViewTransactionDisabled);
                // The cast turns the method group into a RenderFragment so it can be passed as
                // ChildContent.
                builder.AddComponentParameter(100, "ChildContent", (RenderFragment)RenderViewTransactionContent);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void RenderViewTransactionContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(101, "div");
        builder.AddAttribute(102, "class", "flex items-center");
        builder.AddContent(103, "View");
        // The spinner follows only the row-number load. The link's disabled state also covers the
        // transaction-list load.
        if (TransactionMetadataState.Value.TransactionRowNumberLoadingValue == LoadingValue.Loading)
        {
            builder.OpenComponent<Icon>(104);
            builder.AddComponentParameter(105, "Type", IconType.Spinner);
            builder.AddComponentParameter(106, "Size", Size.Small);
            builder.AddComponentParameter(107, "Spin", true);
            builder.AddComponentParameter(108, "Fill", Fill.Solid);
            builder.AddComponentParameter(109, "Class", "text-gray-700 ml-2 !opacity-100");
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence numbers from sequence to sequence+4, so callers leave a gap after the number
    /// they pass.
    /// </summary>
    private static void AddOverviewIcon(RenderTreeBuilder builder, int sequence, IconType iconType)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", OverviewItemImageClasses);
        builder.OpenComponent<Icon>(sequence + 2);
        builder.AddComponentParameter(sequence + 3, "Type", iconType);
        builder.AddComponentParameter(sequence + 4, "Class", "w-6 h-6");
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence numbers from sequence to sequence+4 and shows the shared question-mark icon as
    /// the hover target.
    /// </summary>
    private static void AddHeaderTooltip(RenderTreeBuilder builder, int sequence, string content)
    {
        builder.OpenComponent<Tooltip>(sequence);
        builder.AddComponentParameter(sequence + 1, "Placement", Placement.Top);
        builder.AddComponentParameter(sequence + 2, "Content", content);
        builder.AddComponentParameter(sequence + 3, "WrapperClass", "ml-1 mb-0.5");
        builder.AddComponentParameter(sequence + 4, "ChildContent", InfoIcon);
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence numbers from sequence to sequence+2. It is a fixed-size placeholder for one
    /// value line.
    /// </summary>
    private static void AddValueSkeleton(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<Skeleton>(sequence);
        builder.AddComponentParameter(sequence + 1, "Height", "h-3.5");
        builder.AddComponentParameter(sequence + 2, "Width", "w-24");
        builder.CloseComponent();
    }
}
