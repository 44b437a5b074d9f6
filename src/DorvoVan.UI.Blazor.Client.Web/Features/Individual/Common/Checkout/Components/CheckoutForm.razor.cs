/*
 * Renders the report checkout panel: a payment form, the itemized purchase lines and a total with
 * a checkout button, all drawn from the Fluxor checkout, report, settings and individual states
 * injected as state loaders. Until the checkout state reports Loaded, each section shows skeleton
 * placeholders instead of data. Applying a discount dispatches a recalculation request and awaits
 * its result. Completing a purchase first checks that the line items add up to the total, then
 * asks the captured payment component to confirm. On payment success it closes the modal,
 * refreshes report state and sends analytics events.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.State.Extensions;
using DorvoVan.UI.State.Features.Individual.Billing.Actions.ClearBillingTierProgress;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Actions.CalculateCheckout;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Models;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReport;
using DorvoVan.UI.State.Features.Individual.Report.Actions.UnloadReport;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

using RenderTree = Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public class CheckoutForm : StatefulComponent
{
    /// <summary>
    /// Backing field for the two-way bound parameter below; it also switches the header and shadow
    /// classes at the bottom of the class.
    /// </summary>
    private bool _mobileCheckoutFormVisible;
    private CheckoutFormModel _formModel;
    private EditContext _context;
    /// <summary>
    /// Set by the component reference capture in BuildPaymentElements and stays null until the
    /// payment component has rendered once checkout is loaded.
    /// </summary>
    private PaymentElements _paymentElements;

    /// <summary>
    /// Shared horizontal padding for every section so the payment, line item and total blocks line
    /// up.
    /// </summary>
    private const string SectionWrapperClass = "px-0 md:px-4 sm:px-8";

    [Inject] public IDispatcher Dispatcher { get; set; }
    [Inject] public required IStateLoader<CheckoutState> CheckoutState { get; set; }
    [Inject] public ISnackbarService SnackbarService { get; set; }
    [Inject] public IStateLoader<ReportState> ReportState { get; set; }
    [Inject] public IAnalytics Analytics { get; set; }
    [Inject] public IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public IStateLoader<SettingsState> SettingsState { get; set; }
    
    [Parameter] public required ReportData ReportData { get; set; }
    [Parameter] public required Action CloseModal { get; set; }

    [Parameter]
    public bool MobileCheckoutFormVisible
    {
        get => _mobileCheckoutFormVisible;
        set
        {
            // The equality guard means the changed callback fires only on a real change, so a
            // parent binding that writes the same value back does not start a notification loop.
            if (_mobileCheckoutFormVisible == value)
                return;

            _mobileCheckoutFormVisible = value;
            MobileCheckoutFormVisibleChanged.InvokeAsync(value);
        }
    }

    [Parameter] public EventCallback<bool> MobileCheckoutFormVisibleChanged { get; set; }
    
    private string SuccessMessage
    {
        get
        {
            // With no bundle tier selected only the current report year is named, e.g. Year 2023
            // gives "Your 2023 report has been purchased."; otherwise the bundle offer's tax year
            // is added as a second year.
            return string.IsNullOrEmpty(CheckoutState.Value.CheckoutInfo.SelectedBundleReportTierId)
                ? $"Your {Year} report has been purchased."
                : $"Your {Year} and {CheckoutState.Value.CheckoutInfo.ReportBundleOffer.TaxYear} reports have been purchased.";
        }
    }

    /// <summary>
    /// All the filters below read this one sorted set, so items within each group keep the set's
    /// order; items with no type fall into OtherLineItems.
    /// </summary>
    private ImmutableSortedSet<LineItem> LineItems => CheckoutState.Value.LineItems;
    private IEnumerable<LineItem> PendingPurchases => LineItems.Where(o => o.LineItemType == LineItemType.PendingPurchase);
    private IEnumerable<LineItem> PastPurchases => LineItems.Where(o => o.LineItemType == LineItemType.PastPurchase);
    private IEnumerable<LineItem> AddOns => LineItems.Where(o => o.LineItemType == LineItemType.AddOn);
    private IEnumerable<LineItem> Discounts => LineItems.Where(o => o.LineItemType == LineItemType.Discount);
    private IEnumerable<LineItem> OtherLineItems => LineItems.Where(o => !o.LineItemType.HasValue);
    
    private int CountryValue => SettingsState.Value.Country.Value;
    private int HomeCurrencyValue => IndividualState.Value.FiatCurrency.Value;
    private int Year => ReportData.Year;

    private string GetPendingTierDescription(LineItem pendingPurchase)
    {
        // An explicit description on the item wins; without one, the country values 0 and 1 give
        // no description and any other country gets the tax year range for the report year.
        return string.IsNullOrEmpty(pendingPurchase.PendingTierDescription)
            ? CountryValue is 0 or 1
                ? null
                : ReportDisplayHelpers.GetTaxYearRange(CountryValue, ReportData.Year)
            : pendingPurchase.PendingTierDescription;
    }
    
    /// <summary>
    /// When any line item is a past purchase, the discount code input is turned off for the payment
    /// component.
    /// </summary>
    private bool ShouldHideDiscountInput => LineItems.Any(o => o.LineItemType == LineItemType.PastPurchase);

    private async Task ApplyDiscountCode()
    {
        // The request carries the current expert review flag and both selected tier ids, so
        // recalculating with the code keeps the user's current selection.
        var request = new CalculateCheckoutActionRequest(ReportData.Year)
        {
            DiscountCode = _formModel.DiscountCode,
            DiscountCodeApplied = true,
            IncludeExpertReview = CheckoutState.Value.IncludeExpertReview,
            SelectedReportTierId = CheckoutState.Value.CheckoutInfo.SelectedReportTierId,
            SelectedBundleReportTierId = CheckoutState.Value.CheckoutInfo.SelectedBundleReportTierId
        };
        
        Dispatcher.Dispatch(request);

        // The request exposes its outcome through Result.Task, so this awaits the store's handling
        // of the dispatched action; a false result is ignored here and only success shows a
        // message.
        HandleSetDiscountCodeResponse(await request.Result.Task);
    }

    private void CompletePurchase()
    {
        var totalAmount = CheckoutState.Value.TotalAmountInCents;
        // The sum covers every line item of every type, so it must equal the total the state
        // reports, e.g. items of 5000 and 1500 cents pass only against a total of 6500.
        var pendingTierSum = CheckoutState.Value.LineItems.Sum(o => o.AmountInCents);
        
        // TotalAmountInCents is nullable, so a null total never equals the sum and also ends in
        // the error snackbar rather than a payment attempt.
        if (totalAmount != pendingTierSum)
        {
            SnackbarService.Add(
                "Unable to purchase report at this moment. Please reopen purchase modal window and try again",
                DisplayType.Error
            );

            return;
        }
        
        // The null-conditional call does nothing when the payment component was never captured,
        // which happens while checkout is still loading.
        _paymentElements?.ConfirmPurchase();
    }
    
    private void HandleSuccessfulReportPurchase()
    {
        // Only a bundle purchase has a second report to refresh; the id is looked up among loaded
        // reports for the bundle offer's tax year and stays null if that year has no report.
        var taxYearReportId = string.IsNullOrEmpty(CheckoutState.Value.CheckoutInfo.SelectedBundleReportTierId)
            ? null
            : ReportState.Value.ReportForYear(CheckoutState.Value.CheckoutInfo.ReportBundleOffer.TaxYear)?.Id;

        if (taxYearReportId.HasValue)
        {
            // Unloading the bundle year's report and clearing its billing tier progress go out as
            // one bulk dispatch so both apply before the current report is reloaded.
            Dispatcher.BulkDispatch(
                new UnloadReportAction() { SelectedReportId = taxYearReportId.Value },
                new ClearBillingTierProgressAction()
                {
                    Year = CheckoutState.Value.CheckoutInfo.ReportBundleOffer.TaxYear
                }
            );
        }
        
        CloseModal();
        
        // Tracking runs after the modal closes but still reads the checkout state for year and
        // total.
        TrackReportPurchase();
        
        // Reloads the currently selected report so it reflects the new purchase.
        Dispatcher.Dispatch(new LoadReportRequestAction() { SelectedReportId = ReportState.Value.SelectedReportId.Value });
    }
    
    private void HandleSetDiscountCodeResponse(bool isSuccess)
    {
        if (!isSuccess)
            return;
        
        SnackbarService.Add("Discount code applied", DisplayType.Success);
    }
    
    private void TrackReportPurchase()
    {
        // Both events share the checkout's selected year as a string; the price event reads
        // TotalAmountInCents through Value, so it needs a non-null total.
        var year = CheckoutState.Value.SelectedYear.ToString();
        
        Analytics.Track(new BasicReportPurchasedEvent()
        {
            Year = year
        });
        
        Analytics.Track(new ReportPurchasedEvent()
        {
            PriceInCents = CheckoutState.Value.TotalAmountInCents.Value,
            Year = year
        });
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        
        // The form model and its EditContext are made once per component instance; the EditForm
        // receives this context and the discount code callback writes into the same model, so the
        // typed code survives re-renders.
        _formModel = new CheckoutFormModel();
        _context = new EditContext(_formModel);
    }

    /// <summary>
    /// Every loading switch in the markup keys off this single check of the checkout state's
    /// loading value.
    /// </summary>
    private bool IsCheckoutLoaded => CheckoutState.Value.LoadingValue == LoadingValue.Loaded;

    /// <summary>
    /// The markup is built by hand; the sequence numbers are fixed literals per call site, which
    /// the Blazor diff relies on to match old and new frames, so keep each one unique and unchanged
    /// when editing. The line items and total sections share the inner bordered wrapper, and the
    /// showcase below it shows only from the lg breakpoint up.
    /// </summary>
    protected override void BuildRenderTree(RenderTree builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "sticky top-8");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", FormWrapperClass);

        BuildPaymentSection(builder);
        BuildLineItemsSection(builder);
        BuildTotalSection(builder);

        builder.CloseElement();

        builder.OpenElement(159, "div");
        builder.AddAttribute(160, "class", "hidden lg:flex flex-col items-center justify-center pt-8");
        builder.OpenComponent<TrustpilotShowcase>(161);
        builder.AddComponentParameter(162, "TextLinkClass", "text-base pt-2.5");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildPaymentSection(RenderTree builder)
    {
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", $"{SectionWrapperClass} pb-6 md:pb-6");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", PaymentInformationWrapperClass);
        builder.OpenElement(8, "h3");
        builder.AddAttribute(9, "class", PaymentInformationClass);
        builder.AddContent(10, "Payment Information");
        builder.CloseElement();
        builder.CloseElement();

        // The form id is the same string passed to the checkout button as FormId, which ties the
        // button to this form.
        builder.OpenComponent<EditForm>(12);
        builder.AddComponentParameter(13, "EditContext", _context);
        builder.AddComponentParameter(14, "id", "purchase-report-form");
        builder.AddComponentParameter(15, "class", "max-w-3xl w-full");
        builder.AddAttribute(16, "ChildContent", (RenderFragment<EditContext>)(_ => formBuilder =>
        {
            // ContentLoader picks between the real payment elements and the placeholder from the
            // loaded flag, so the payment component exists only once checkout data is loaded.
            formBuilder.OpenComponent<ContentLoader>(17);
            formBuilder.AddComponentParameter(18, "LoadedExpression", IsCheckoutLoaded);
            formBuilder.AddAttribute(19, "LoadedContent", (RenderFragment)BuildPaymentElements);
            formBuilder.AddAttribute(30, "LoadingContent", (RenderFragment)BuildPaymentElementsPlaceholder);
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildPaymentElements(RenderTree builder)
    {
        builder.OpenComponent<PaymentElements>(20);
        // The whole current checkout state is passed in, so the payment component sees the same
        // totals and line items as this panel.
        builder.AddComponentParameter(21, "CheckoutState", CheckoutState.Value);
        builder.AddComponentParameter(22, "AllowDiscountInput", !ShouldHideDiscountInput);
        builder.AddComponentParameter(23, "OnApplyDiscountCode", EventCallback.Factory.Create(this, ApplyDiscountCode));
        builder.AddComponentParameter(24, "OnCompletePaymentSuccess", EventCallback.Factory.Create(this, HandleSuccessfulReportPurchase));
        builder.AddComponentParameter(25, "SuccessMessage", SuccessMessage);
        builder.AddComponentParameter(26, "Type", "report");
        builder.AddComponentParameter(27, "DiscountCode", _formModel.DiscountCode);
        // Together with the DiscountCode parameter above this forms a two-way binding: edits in
        // the payment component are stored in the form model, which ApplyDiscountCode later reads.
        builder.AddComponentParameter(28, "DiscountCodeChanged", EventCallback.Factory.Create<string>(this, value =>
        {
            _formModel.DiscountCode = value;
        }));
        // Captures the rendered instance so CompletePurchase can call ConfirmPurchase on it
        // directly.
        builder.AddComponentReferenceCapture(29, component => _paymentElements = (PaymentElements)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// Stands in for the card field while loading: a large "Card Details" label over a rectangle
    /// skeleton of input height.
    /// </summary>
    private void BuildPaymentElementsPlaceholder(RenderTree builder)
    {
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "flex flex-col");

        builder.OpenComponent<Label>(33);
        builder.AddComponentParameter(34, "Class", "mb-1.5");
        builder.AddComponentParameter(35, "Size", (Size?)Size.Large);
        builder.AddAttribute(36, "ChildContent", (RenderFragment)(labelBuilder => labelBuilder.AddContent(37, "Card Details")));
        builder.CloseComponent();

        builder.OpenComponent<Skeleton>(39);
        builder.AddComponentParameter(40, "SkeletonType", SkeletonType.Rectangle);
        builder.AddComponentParameter(41, "Height", "h-10");
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void BuildLineItemsSection(RenderTree builder)
    {
        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", $"{SectionWrapperClass} grid items-center py-4 gap-y-6");

        // While loading, one row of two skeleton bars stands in for the list: a wide one for a
        // name and a narrow right-aligned one for an amount.
        if (!IsCheckoutLoaded)
        {
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", $"{ItemsCenterClass} flex-grow justify-center");

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", $"{ItemsCenterClass} w-full md:w-3/4");
            builder.OpenComponent<Skeleton>(49);
            builder.AddComponentParameter(50, "SkeletonType", SkeletonType.Rectangle);
            builder.AddComponentParameter(51, "Width", "w-full");
            builder.AddComponentParameter(52, "Height", "h-6");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", LineItemPositionRightClass);
            builder.OpenComponent<Skeleton>(56);
            builder.AddComponentParameter(57, "SkeletonType", SkeletonType.Rectangle);
            builder.AddComponentParameter(58, "Width", "w-14");
            builder.AddComponentParameter(59, "Height", "h-6");
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }
        else
        {
            // Groups render in a fixed order, pending, past, untyped, discounts and add-ons,
            // whatever their order in the sorted set; discounts differ only by the success text
            // color.
            foreach (var pendingPurchase in PendingPurchases)
                BuildPendingPurchase(builder, pendingPurchase);

            foreach (var pastPurchase in PastPurchases)
                BuildPastPurchase(builder, pastPurchase);

            foreach (var lineItem in OtherLineItems)
                BuildLineItem(builder, lineItem, LineItemWrapperClass);

            foreach (var discount in Discounts)
                BuildLineItem(builder, discount, $"{LineItemWrapperClass} text-success-300");

            foreach (var addOn in AddOns)
                BuildLineItem(builder, addOn, LineItemWrapperClass);
        }

        builder.CloseElement();
    }

    private void BuildPendingPurchase(RenderTree builder, LineItem pendingPurchase)
    {
        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", "flex flex-col");
        // Keying on the item lets the diff keep each row's DOM element when items are added or
        // removed; the key follows the LineItem's equality.
        builder.SetKey(pendingPurchase);

        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", LineItemWrapperClass);

        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "class", ItemsCenterClass);
        builder.OpenElement(66, "span");
        builder.AddContent(67, pendingPurchase.Name);
        builder.CloseElement();

        // The info icon and tooltip are added only when the tooltip text has non-whitespace
        // content; otherwise the name stands alone.
        if (!string.IsNullOrWhiteSpace(pendingPurchase.PendingTierTooltip))
        {
            builder.OpenComponent<Tooltip>(68);
            builder.AddComponentParameter(69, "Content", pendingPurchase.PendingTierTooltip);
            builder.AddComponentParameter(70, "Placement", (Placement?)Placement.Top);
            builder.AddComponentParameter(71, "WrapperClass", ItemsCenterClass);
            builder.AddAttribute(72, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<Icon>(73);
                tooltipBuilder.AddComponentParameter(74, "Class", "ml-1.5 text-gray-600");
                tooltipBuilder.AddComponentParameter(75, "Type", IconType.InfoCircle);
                tooltipBuilder.AddComponentParameter(76, "Size", (Size?)Size.Medium);
                tooltipBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", LineItemPositionRightClass);
        // Amounts are stored in cents and formatted through CurrencyHelpers with the user's home
        // currency value from individual state.
        builder.AddContent(80, CurrencyHelpers.GetAmountInDollars(pendingPurchase.AmountInCents, HomeCurrencyValue));
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(82, "div");
        builder.AddAttribute(83, "class", LineItemDescription);
        // The description row under the name comes from GetPendingTierDescription and may be null,
        // which leaves the row empty.
        builder.AddContent(84, GetPendingTierDescription(pendingPurchase));
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Past purchases get a "Prior Purchase" badge beside the name; the same row type also hides
    /// the discount input through ShouldHideDiscountInput.
    /// </summary>
    private void BuildPastPurchase(RenderTree builder, LineItem pastPurchase)
    {
        builder.OpenElement(85, "div");
        builder.AddAttribute(86, "class", LineItemWrapperClass);
        builder.SetKey(pastPurchase);

        builder.OpenElement(87, "div");
        builder.AddAttribute(88, "class", $"{ItemsCenterClass} w-full md:w-3/4");
        builder.OpenElement(89, "span");
        builder.AddContent(90, pastPurchase.Name);
        builder.CloseElement();
        builder.OpenElement(92, "span");
        builder.AddAttribute(93, "class", LineItemCurrentPlan);
        builder.AddContent(94, "Prior Purchase");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(96, "div");
        builder.AddAttribute(97, "class", LineItemPositionRightClass);
        builder.AddContent(98, CurrencyHelpers.GetAmountInDollars(pastPurchase.AmountInCents, HomeCurrencyValue));
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Shared row for untyped items, discounts and add-ons; the caller picks the wrapper class,
    /// which is how discounts get their color.
    /// </summary>
    private void BuildLineItem(RenderTree builder, LineItem lineItem, string wrapperClass)
    {
        builder.OpenElement(99, "div");
        builder.AddAttribute(100, "class", wrapperClass);
        builder.SetKey(lineItem);

        builder.OpenElement(101, "div");
        builder.AddAttribute(102, "class", ItemsCenterClass);
        builder.OpenElement(103, "span");
        builder.AddAttribute(104, "class", LineItemNameClass);
        builder.AddContent(105, lineItem.Name);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(107, "div");
        builder.AddAttribute(108, "class", LineItemPositionRightClass);
        builder.AddContent(109, CurrencyHelpers.GetAmountInDollars(lineItem.AmountInCents, HomeCurrencyValue));
        builder.CloseElement();

        builder.CloseElement();
    }

    private void BuildTotalSection(RenderTree builder)
    {
        builder.OpenElement(133, "div");
        builder.AddAttribute(134, "class", $"{SectionWrapperClass} pt-6 flex flex-col h-full");

        // The total and refund link appear only once checkout is loaded, while the checkout button
        // below always renders and gets the state to judge its own readiness.
        if (IsCheckoutLoaded)
        {
            builder.OpenElement(135, "div");
            builder.AddAttribute(136, "class", "flex justify-between font-semibold flex-grow");
            builder.AddMarkupContent(137, "<div>Total</div>");
            builder.OpenElement(138, "div");
            builder.AddContent(139, CurrencyHelpers.GetAmountInDollars(CheckoutState.Value.TotalAmountInCents, HomeCurrencyValue));
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<TextLink>(141);
            builder.AddComponentParameter(142, "Href", "https://help.taxsoftware.example/en/articles/refund-policy");
            builder.AddComponentParameter(143, "Target", Target.Blank);
            builder.AddComponentParameter(144, "Class", "mb-8 mt-2 text-base font-semibold text-primary-400");
            builder.AddAttribute(145, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.OpenElement(146, "div");
                linkBuilder.AddAttribute(147, "class", "flex items-center");
                linkBuilder.AddContent(148, "Refund Policy");
                linkBuilder.OpenComponent<Icon>(149);
                linkBuilder.AddComponentParameter(150, "Type", IconType.ExternalLink);
                linkBuilder.AddComponentParameter(151, "Size", (Size?)Size.Small);
                linkBuilder.AddComponentParameter(152, "Class", "ml-1 mt-1");
                linkBuilder.CloseComponent();
                linkBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<CheckoutButton>(153);
        builder.AddComponentParameter(154, "Class", "mt-4");
        builder.AddComponentParameter(155, "CheckoutState", CheckoutState.Value);
        // The click runs CompletePurchase, which checks the total against the line item sum before
        // the payment is confirmed.
        builder.AddComponentParameter(156, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CompletePurchase));
        builder.AddComponentParameter(157, "FormId", "purchase-report-form");
        builder.CloseComponent();

        builder.CloseElement();
    }

    private string FormWrapperClass => $"{FormWrapperShadowClass} divide-y divide-gray-200 md:border md:rounded border-gray-200 mt-8";

    /// <summary>
    /// When the mobile form is visible the shadow class is null, which string interpolation turns
    /// into an empty string, so the wrapper just loses its shadow.
    /// </summary>
    private string FormWrapperShadowClass => MobileCheckoutFormVisible ? null : $"shadow-lg";

    /// <summary>
    /// Both header classes resolve to "hidden" when the mobile form is visible; otherwise the
    /// wrapper is still hidden below md and shows as a flex bar from md up.
    /// </summary>
    private string PaymentInformationClass => MobileCheckoutFormVisible ? "hidden" : "text-base font-semibold text-gray-950 uppercase";
    private string PaymentInformationWrapperClass => MobileCheckoutFormVisible
        ? "hidden"
        : "bg-primary-200 hidden md:flex items-center -mx-4 h-10 mb-6 px-4";

    private string LineItemNameClass => "w-min xs:w-max";
    private string LineItemWrapperClass => $"{ItemsCenterClass} text-lg font-medium";
    private string LineItemPositionRightClass => "ml-auto";

    private string LineItemCurrentPlan => "bg-primary-100 rounded py-0.5 px-2 ml-2 text-primary-400 text-base font-medium w-max flex-shrink-0";
    private string LineItemDescription => "text-gray-900 text-md font-regular w-full pt-1";

    /// <summary>
    /// Shared flex alignment used by most rows and wrappers above, including inside other class
    /// strings.
    /// </summary>
    private string ItemsCenterClass => "flex items-center";
}
