/*
 * Serves as the shared base for the report summary components. It injects the modal service, the
 * individual, report and settings state loaders and the country strategy, and it exposes views
 * derived from the selected report. Most of its helpers build CSS class strings that depend on
 * IsDetailsViewAvailable: a null or non-zero value is treated as clickable and gets cursor and
 * hover classes, while an exact zero gets only the common classes. BillingOverlayVisible switches
 * currency text to its teaser form and drops the section dividers.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Modals;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.CountryStrategy.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;

public abstract class ReportSummaryBase : StatefulComponent
{
    private const string ItemsCenter = "flex items-center";
    protected const string ChartSummaryWrapperClass = "grid grid-cols-1 md:grid-cols-2 lg:grid-cols-2 gap-4 px-0 sm:px-6 my-2.5";
    protected const string SectionWrapperClass = "grid border border-gray-200 rounded bg-white";
    protected const string SectionHeaderWrapperClass = "flex border-b border-gray-200 h-14";
    protected const string SectionHeaderClass = "flex items-center font-medium text-xl ml-5.5";
    private const string SectionBodyWrapperCommonClass = "grid group-report-summary items-center border-gray-200 h-14";
    protected const string SectionBodyContentKeyClass = "flex items-center text-lg";
    protected const string SectionBodyContentKeyIconClass = "text-gray-600";
    private const string SectionBodyContentValueCommonClass = "flex items-center text-lg ml-auto md:translate-x-6 transition md:transform duration-200";
    private const string SectionBodyContentValueIconCommonClass = "ml-2 text-gray-950 transition transform md:invisible md:opacity-0 group-report-summary-hover:opacity-100 duration-200";
    private const string SectionBodyContentWrapperCommonClass = "px-2 mx-3.5 flex h-7";
    protected const string SectionBodyTooltipWrapperClass = "flex items-center ml-1.5";
    protected const string SectionBodyWarningTooltipWrapperClass = "flex items-center ml-auto";
    protected const string SectionBodyWarningTooltipClass = "text-warning-400";

    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IStateLoader<ReportState> ReportState { get; set; }

    [Inject]
    public required ICountryStrategy CountryStrategy { get; set; }

    /// <summary>
    /// The provider is resolved on each access from the current settings country, so a country
    /// change is picked up without any cached value.
    /// </summary>
    protected ICountryProvider CountryProvider => CountryStrategy.Resolve(SettingsState.Value.Country);

    [Inject]
    public required IStateLoader<SettingsState> SettingsState { get; set; }

    /// <summary>
    /// True when no report is selected or when the selected report requires purchase.
    /// </summary>
    protected bool BillingOverlayVisible =>
        ReportState.Value.SelectedReport == null || ReportState.Value.SelectedReport.RequiresPurchase;

    /// <summary>
    /// Falls back to a new default OverviewValues when no report is selected, so callers can read
    /// fields without null checks.
    /// </summary>
    protected OverviewValues OverviewValues => ReportState.Value.SelectedReport?.OverviewValues ?? new OverviewValues();

    [Parameter]
    public EventCallback<ReportSummaryDetails> OnDetailsClick { get; set; }

    [Parameter]
    public bool MissingCostBasis { get; set; } = false;

    /// <summary>
    /// Passes the selected report to the checkout modal as it stands. The bool result the modal is
    /// typed to return is not awaited or read here.
    /// </summary>
    protected void OpenCheckoutModal()
    {
        var parameters = new CheckoutParameters(ReportState.Value.SelectedReport);
        ModalService.Show<CheckoutModal, CheckoutParameters, bool>(parameters, CheckoutModal.ModalOptions);
    }

    /// <summary>
    /// A null value yields an empty string. A non-zero value under the billing overlay uses the
    /// teaser format, and anything else uses normal local currency. For example, 0 with the overlay
    /// shows a normal zero, while 150 with the overlay shows the teaser form.
    /// </summary>
    protected string GetCurrencyString(BigDecimal? value)
    {
        if (!value.HasValue) return string.Empty;
        var decimalValue = value.Value;
        return BillingOverlayVisible && decimalValue != 0
            ? decimalValue.ToTeaseLocalCurrency(IndividualState.Value.CultureInfo)
            : decimalValue.ToLocalCurrency(IndividualState.Value.CultureInfo);
    }

    /// <summary>
    /// Null counts as available, so helpers called with their default argument produce the
    /// clickable variant.
    /// </summary>
    protected static bool IsDetailsViewAvailable(BigDecimal? value) => value is null || value != 0;

    protected string SectionBillingOverlayWrapper =>
        BillingOverlayVisible ? "relative grid" : "relative grid divide-y divide-gray-200";

    /// <summary>
    /// For example, SectionBodyWrapperClass() adds " cursor-pointer" because the default is null,
    /// while SectionBodyWrapperClass(0) returns only the common class.
    /// </summary>
    protected static string SectionBodyWrapperClass(BigDecimal? value = default)
    {
        return IsDetailsViewAvailable(value)
            ? SectionBodyWrapperCommonClass + " cursor-pointer"
            : SectionBodyWrapperCommonClass;
    }

    protected string SectionBodyContentKeyTextClass => string.Empty;

    protected string SectionBodyContentWrapperClass(BigDecimal? value = default)
    {
        return IsDetailsViewAvailable(value)
            ? SectionBodyContentWrapperCommonClass +
              " transition duration-200 ease-in-out group-report-summary-hover:bg-gray-50 rounded cursor-pointer"
            : SectionBodyContentWrapperCommonClass;
    }

    protected string SectionBodyContentValueClass(BigDecimal? value = default)
    {
        return IsDetailsViewAvailable(value)
            ? SectionBodyContentValueCommonClass + " group-report-summary-hover:-translate-x-1"
            : SectionBodyContentValueCommonClass;
    }

    /// <summary>
    /// Null is compared as zero. A positive value gets the success color, a negative value the
    /// danger color, and zero or null returns null, meaning no color class is added.
    /// </summary>
    protected string? SectionBodyContentValueColorClass(BigDecimal? value)
    {
        var comparison = BigDecimal.Compare(value ?? BigDecimal.Zero, BigDecimal.Zero);
        return comparison > 0 ? "text-success-300" : comparison < 0 ? "text-danger-300" : null;
    }

    protected string SectionBodyContentValueIconClass(BigDecimal? value = default)
    {
        return IsDetailsViewAvailable(value)
            ? SectionBodyContentValueIconCommonClass + " group-report-summary-hover:visible"
            : SectionBodyContentValueIconCommonClass;
    }
}
