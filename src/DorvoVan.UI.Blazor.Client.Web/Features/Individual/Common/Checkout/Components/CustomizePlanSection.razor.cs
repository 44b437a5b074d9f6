/*
 * Code-behind for a checkout section where the user can add an expert review and pick a bundled
 * report tier, with prices and enabled state read from the Fluxor CheckoutState. Pricing
 * properties filter the bundle offer to available tiers, fall back to the cheapest tier when none
 * is selected, and apply the offer's percentage discount. Each user change dispatches a
 * CalculateCheckoutActionRequest that copies the current checkout values and alters only the field
 * being changed. A per-action flag blocks new requests until the dispatched request's Result task
 * completes, and then the component re-renders.
 */
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.PurchaseExpertReviewModal;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.Common.Utilities;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public partial class CustomizePlanSection : StatefulComponent
{
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IState<CheckoutState> CheckoutState { get; set; }
    [Inject] public required IWindowService WindowService { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Parameter] public required int TaxYear { get; set; }

    /// <summary>
    /// Set while a recalculation started by the matching handler is pending, so repeated clicks do
    /// not dispatch overlapping requests.
    /// </summary>
    private bool _expertReviewPurchaseInProgress = false;
    private bool _bundleReportTierPurchaseInProgress = false;
    private bool _bundleReportTierSelectOpen = false;
    /// <summary>
    /// Number of pricing-plan placeholders shown while loading, replaced in OnInitializedAsync
    /// according to window width.
    /// </summary>
    private int _pricingPlanLoadingCount = 2;

    private const string PlanWrapperClass = "p-6 bg-white rounded flex flex-col border lg:border-0";
    private const string PlanTitleClass = "text-xl font-semibold text-gray-950 ml-2.5 mr-1.5";
    private const string PlanImageClass = "flex-shrink-0 h-7 w-7 rounded-full";
    private const string PlanDescriptionClass = "text-lg text-gray-800 py-3.5";
    private const string PlanFooterClass = "flex items-center mt-auto";
    private const string PlanPurchaseIconWrapperClass = "flex items-center size-5";
    private const string PlanActionButtonClass = "cursor-pointer font-semibold text-primary-400 text-base";

    /// <summary>
    /// Only tiers marked Available are offered, ordered by Index; every pricing and option property
    /// below builds on this sequence.
    /// </summary>
    private IEnumerable<ReportTier> BundleReportTiers => CheckoutState.Value.CheckoutInfo.ReportBundleOffer.ReportTiers
        .Where(o => o.Availability == ReportTierPurchaseAvailability.Available)
        .OrderBy(o => o.Index);

    /// <summary>
    /// Null when no bundle tier is selected or the selected id is not among the available tiers.
    /// </summary>
    private ReportTier? SelectedBundleReportTier => BundleReportTiers
        .FirstOrDefault(o => o.Id == CheckoutState.Value.CheckoutInfo.SelectedBundleReportTierId);

    /// <summary>
    /// Null when no tier is available, which makes the derived prices below null as well.
    /// </summary>
    private int? LowestBundleReportTierPriceInCents => BundleReportTiers
        .MinBy(o => o.PriceInCents)?.PriceInCents;

    /// <summary>
    /// With nothing selected, the cheapest available tier's price is shown as the starting price.
    /// </summary>
    private int? BundleReportTierPriceInCents =>
        SelectedBundleReportTier?.PriceInCents ?? LowestBundleReportTierPriceInCents;

    /// <summary>
    /// Turns the offer's percentage into a fraction, e.g. 15 becomes 0.15.
    /// </summary>
    private double? BundleReportTierDiscount => CheckoutState.Value.CheckoutInfo.ReportBundleOffer.DiscountPercentage / 100.0;

    /// <summary>
    /// The product binds tighter than ??, so a null discount subtracts 0 and a null price yields
    /// null. Example: 4999 cents at 0.15 gives 749.85, rounded to 750, so 4249 cents.
    /// </summary>
    private int? DiscountedBundleReportTierPriceInCents =>
        BundleReportTierPriceInCents
        - (int)Math.Round((double?)BundleReportTierPriceInCents * BundleReportTierDiscount ?? 0, MidpointRounding.AwayFromZero);

    /// <summary>
    /// Options are keyed by tier Index; two available tiers sharing an Index would make
    /// ToDictionary throw.
    /// </summary>
    private Dictionary<int, SelectOptionValue<string, SelectOptionData>> BundleReportTierOptions => BundleReportTiers
        .Select(o => new
        {
            key = o.Index,
            option = new SelectOptionValue<string, SelectOptionData> { DisplayValue = o.Name, Value = o.Id }
        })
        .ToDictionary(o => o.key, o => o.option);

    /// <summary>
    /// Controls are shown as disabled while the checkout state is loading, including during the
    /// recalculations dispatched here.
    /// </summary>
    private bool Disabled => CheckoutState.Value.LoadingValue == LoadingValue.Loading;

    private void OpenExpertReviewModal()
    {
        // Closes any open modal and waits for it, then opens the expert review modal full
        // screen.
        _ = CloseThenShowExpertReviewModal();
    }

    private async Task CloseThenShowExpertReviewModal()
    {
        await ModalService.Close(false);
        ModalService.Show<ExpertReviewModal, bool>(DefaultOptions.FullScreen);
    }

    private async Task ToggleExpertReviewSelected()
    {
        // Ignores the click while an earlier expert review toggle is still being calculated.
        if (_expertReviewPurchaseInProgress)
            return;

        _expertReviewPurchaseInProgress = true;
        // Every other selection and the discount code are carried over so the recalculation
        // changes only the expert review inclusion.
        var calculateCheckoutActionRequest = new CalculateCheckoutActionRequest(TaxYear)
        {
            DiscountCode = CheckoutState.Value.DiscountCode,
            DiscountCodeApplied = CheckoutState.Value.DiscountCodeApplied,
            IncludeExpertReview = !CheckoutState.Value.IncludeExpertReview,
            SelectedReportTierId = CheckoutState.Value.CheckoutInfo.SelectedReportTierId,
            SelectedBundleReportTierId = CheckoutState.Value.CheckoutInfo.SelectedBundleReportTierId
        };

        Dispatcher.Dispatch(calculateCheckoutActionRequest);
        // The dispatched action exposes a task that completes when the calculation finishes; the
        // guard flag is cleared only after that.
        await calculateCheckoutActionRequest.Result.Task;
        _expertReviewPurchaseInProgress = false;
        // Re-renders through InvokeAsync so the cleared flag is shown after the await resumes.
        await InvokeAsync(StateHasChanged);
    }

    private Task HandleClearBundleSelectionClick()
    {
        // Closes the dropdown before clearing, then passing null removes the bundle tier
        // selection.
        _bundleReportTierSelectOpen = false;
        return HandleBundleReportTierValueChange(null);
    }

    private async Task HandleBundleReportTierValueChange(string? bundleReportTierId)
    {
        // Skips re-selecting the current tier (including clearing when nothing is selected) and
        // any change made while another bundle change is pending.
        if (bundleReportTierId == CheckoutState.Value.CheckoutInfo.SelectedBundleReportTierId
            || _bundleReportTierPurchaseInProgress)
            return;

        _bundleReportTierPurchaseInProgress = true;
        var calculateCheckoutActionRequest = new CalculateCheckoutActionRequest(TaxYear)
        {
            DiscountCode = CheckoutState.Value.DiscountCode,
            DiscountCodeApplied = CheckoutState.Value.DiscountCodeApplied,
            IncludeExpertReview = CheckoutState.Value.IncludeExpertReview,
            SelectedReportTierId = CheckoutState.Value.CheckoutInfo.SelectedReportTierId,
            SelectedBundleReportTierId = bundleReportTierId
        };

        Dispatcher.Dispatch(calculateCheckoutActionRequest);
        await calculateCheckoutActionRequest.Result.Task;
        _bundleReportTierPurchaseInProgress = false;
        await InvokeAsync(StateHasChanged);
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        var windowMeasurements = await WindowService.GetWindowMeasurements(true);
        // Wider than 768 pixels shows two placeholders, otherwise one; null measurements make the
        // comparison false and give one.
        _pricingPlanLoadingCount = windowMeasurements?.Width > 768 ? 2 : 1;
    }

    /// <summary>
    /// Adds the shared 300 duration fade-in class so this element animates in when rendered.
    /// </summary>
    private static string PlanAsideClasses =>
        "ml-2 lg:ml-4 "
        + global::DorvoVan.UI.Blazor.Components.Common.Attributes.FadeInAnimation[AnimationDuration._300];

    private static string PlanAddedClass =>
        "flex items-center space-x-1.5 text-success-300 font-semibold "
        + global::DorvoVan.UI.Blazor.Components.Common.Attributes.FadeInAnimation[AnimationDuration._300];

    private static string PlanPurchaseIconClass =>
        "text-gray-700 "
        + global::DorvoVan.UI.Blazor.Components.Common.Attributes.FadeInAnimation[AnimationDuration._300]
        + " ml-2";

    /// <summary>
    /// Uses the same enabled or disabled text color, made bold.
    /// </summary>
    private string PlanSelectTextClass => PlanSelectDisabledTextClass + " font-semibold";

    private string PlanSelectDisabledTextClass => Disabled ? "text-gray-600" : "text-gray-950";

    /// <summary>
    /// When enabled the select gets an outline ring that changes color on hover; when disabled only
    /// the border color changes on hover.
    /// </summary>
    private string PlanSelectBorderClass => Disabled
        ? "border-gray-400 hover:border-gray-500"
        : "border-gray-400 outline outline-[3px] outline-offset-0 outline-[#DBF3FF] hover:outline-primary-300";

    private string PlanButtonBorderClass => Disabled
        ? "border-gray-400 hover:border-gray-500"
        : "border-gray-400 outline outline-[3px] outline-offset-0 outline-[#DBF3FF] hover:outline-primary-300";
}
