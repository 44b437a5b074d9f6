/*
 * Renders one report tier as a selectable pricing card in checkout. Each style property compares
 * this card's tier id with the tier selected in checkout state to pick its border, cursor and text
 * colour classes. A click goes through HandlePricingPlanChange, which passes the tier id to the
 * parent through OnPricingPlanChange. The threshold label is formatted with the culture held in
 * the loaded individual state.
 */
using Fluxor;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public partial class PricingPlan : StatefulComponent, IDisabled
{
    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IState<CheckoutState> CheckoutState { get; set; }

    [Parameter]
    public required ReportTier ReportTier { get; set; }

    [Parameter]
    public required string BillingPlanType { get; set; }

    [Parameter]
    public bool Disabled { get; set; } = false;

    [Parameter]
    public EventCallback<string> OnPricingPlanChange { get; set; }

    [Parameter]
    public LoadingValue LoadingValue { get; set; }

    [Parameter]
    public string? Class { get; set; }



    /// <summary>
    /// Every style choice below depends on this flag, so the highlighted card follows checkout
    /// state rather than local click state.
    /// </summary>
    private bool IsSelectedReportTier => CheckoutState.Value.CheckoutInfo.SelectedReportTierId == ReportTier.Id;



    private async Task HandlePricingPlanChange(string reportTierId)
    {
        // The click is dropped while the card is disabled, while loading is in progress, or when
        // the tier is already selected, so the parent is not asked to recalculate when nothing
        // changes.
        if (Disabled || LoadingValue == LoadingValue.Loading || CheckoutState.Value.CheckoutInfo.SelectedReportTierId == reportTierId)
        {
            return;
        }

        await OnPricingPlanChange.InvokeAsync(reportTierId);
    }

    /// <summary>
    /// "N0" adds group separators with no decimals, so a threshold of 10000 under an en-US culture
    /// shows as "10,000 Transactions". A null threshold becomes empty, which leaves only a leading
    /// space and the suffix.
    /// </summary>
    private string ReportTierThreshold(ReportTier reportTier)
        => $"{reportTier.GetThresholdForBillingPlanType(BillingPlanType)?.ToString("N0", IndividualState.Value.CultureInfo)} {ReportTierSuffix(reportTier)}";

    /// <summary>
    /// Only BillingPlanType decides the suffix, and the tier argument is ignored; an unknown plan
    /// type gives null, which shows as nothing in the threshold text.
    /// </summary>
    private string? ReportTierSuffix(ReportTier _)
        => BillingPlanType switch
        {
            "TransactionCountBillingPlan" => "Transactions",
            "TradeCountBillingPlan" => "Trades",
            "TransactionCountWithMicroTxRebatesBillingPlan" => "Transactions",
            _ => null
        };

    private string WrapperClass
        => $"{WrapperBorderColorClass} {CursorClass} {Class} bg-white rounded border hover:border-primary-400 text-xl font-semibold flex flex-cols p-3";

    private string WrapperBorderColorClass
        => IsSelectedReportTier
        ? "border border-primary-400"
        : "border";

    /// <summary>
    /// Disabled styling only affects cards that are not selected, so a selected card keeps its
    /// normal cursor and colours even when disabled.
    /// </summary>
    private string CursorClass
        => !IsSelectedReportTier && Disabled
        ? "cursor-not-allowed"
        : "cursor-pointer";

    private string PricingPlanCountsClass
        => $"text-lg font-medium {PricingPlanTextColor} {CursorClass}";

    private string PricingPlanTextColor
        => !IsSelectedReportTier && Disabled
        ? "text-gray-600"
        : "text-gray-900";

    private string PricingPlanDetailsClass
        => !IsSelectedReportTier && Disabled
        ? "text-gray-600 w-full"
        : "text-gray-950 w-full";

    private string RadioInputClass
        => $"{"!bg-none form-radio h-4.5 w-4.5 transition duration-150 text-primary-400 focus:bg-none focus:ring-0 focus:ring-offset-[0px] ease-in-out checked:bg-primary-400 checked:shadow-[inset_0px_0px_0px_2.7px] checked:shadow-white"} {CursorClass}";
}
