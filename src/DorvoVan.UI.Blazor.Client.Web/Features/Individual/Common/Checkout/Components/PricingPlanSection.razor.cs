/*
 * Shows the available report tiers as a sliding window of cards, from _startIndex up to but not
 * including _endIndex. The window width comes from the column count measured at initialization.
 * Swipe buttons move the window left or right. Choosing a tier dispatches a checkout recalculation
 * that carries over the other current checkout choices.
 */
using Fluxor;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.API.Clients.BillingService;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public partial class PricingPlanSection : StatefulComponent
{
    /// <summary>
    /// Exclusive end of the visible slice; it stays at 4 until OnInitializedAsync measures the
    /// window.
    /// </summary>
    private int _endIndex = 4;
    private int _gridCols = 4;
    private WindowSize _widthSize = WindowSize.Desktop;

    private int _startIndex;
    private readonly ReportTier _defaultReportTier = new() { Id = string.Empty, Name = string.Empty };

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IState<CheckoutState> CheckoutState { get; set; }

    [Inject]
    public required IWindowService WindowService { get; set; }

    [Parameter]
    public required int TaxYear { get; set; }


    private const string PricingPlanWidth = "w-[15.65rem]";
    private const string GridClass = "grid-cols-1 sm:grid-cols-2 md:grid-cols-3 lg:grid-cols-4 grid gap-2 xs:gap-4 lg:gap-6";
    private const string SwipeButtonClass = "absolute bg-white rounded-full size-8 cursor-pointer border shadow-md flex items-center justify-center z-10 hover:border hover:border-primary-300";
    private const string SwipeWrapperClass = "absolute flex items-center top-0 cursor-pointer";


    private bool SwipeLeft => _startIndex > 0;
    private bool SwipeRight => AvailableReportTiers.Count > _endIndex;
    /// <summary>
    /// This list is filtered to available tiers and ordered by Index each time it is read, so the
    /// indexes always refer to this list.
    /// </summary>
    private List<ReportTier> AvailableReportTiers => CheckoutState.Value.CheckoutInfo.ReportTiers.Where(
            o => o.Availability == ReportTierPurchaseAvailability.Available
        ).OrderBy(o => o.Index).ToList();


    private void HandleSwipeDirectionChange(SwipeDirection direction)
    {
        // A swipe moves the window by gridCols - 1 and keeps one card in view. With a single
        // column, raising the step base to 2 still moves the window by one card instead of zero.
        int gridCols = _gridCols <= 1 ? _gridCols + 1 : _gridCols;

        switch (direction)
        {
            case SwipeDirection.Left:
                // With 4 columns, a start of 5 becomes 5 - 4 + 1 = 2 and the end becomes 6. The
                // start is clamped at 0.
                int origStartIndex = _startIndex - gridCols + 1;
                _startIndex = origStartIndex <= 0 ? 0 : origStartIndex;
                _endIndex = _startIndex + _gridCols;
                break;

            case SwipeDirection.Right:
                // With 4 columns and 10 tiers, an end of 4 becomes 7 (start 3), and the next swipe
                // reaches 10 (start 6). The end is clamped at the tier count.
                int origEndIndex = _endIndex + gridCols - 1;
                _endIndex = origEndIndex >= AvailableReportTiers.Count ? AvailableReportTiers.Count : origEndIndex;
                _startIndex = _endIndex - _gridCols;
                break;
        }
    }

    private void HandlePricingPlanChange(string reportTierId)
    {
        // Discount, expert review and bundle selections are copied from current state, so only the
        // report tier changes in the recalculation.
        Dispatcher.Dispatch(new CalculateCheckoutActionRequest(TaxYear)
        {
            DiscountCode = CheckoutState.Value.DiscountCode,
            DiscountCodeApplied = CheckoutState.Value.DiscountCodeApplied,
            IncludeExpertReview = CheckoutState.Value.IncludeExpertReview,
            SelectedBundleReportTierId = CheckoutState.Value.CheckoutInfo.SelectedBundleReportTierId,
            SelectedReportTierId = reportTierId
        });
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        var windowMeasurements = await WindowService.GetWindowMeasurements();

        _widthSize = windowMeasurements?.WidthSize ?? WindowSize.Desktop;

        // Columns and the initial end index are set together so the first view shows exactly one
        // row. A width of 800 gives 3 columns, and an unknown width gives 1.
        _gridCols = _endIndex = windowMeasurements?.Width switch
            {
                null or <= 640 => 1,
                <= 768 => 2,
                <= 1024 => 3,
                _ => 4
            };

    }

    /// <summary>
    /// Below desktop size, side margins are added only on the sides where a swipe button is shown;
    /// desktop gets no extra margin.
    /// </summary>
    private string? GridWrapperClass
        => _widthSize < WindowSize.Desktop
        ? (SwipeLeft, SwipeRight) switch
        {
            (true, true) => "mx-14 xs:mx-16 sm:mx-24",
            (true, false) => "ml-16 xs:ml-24",
            (false, true) => "mr-16 xs:mr-24",
            _ => null
        }
        : null;
}
