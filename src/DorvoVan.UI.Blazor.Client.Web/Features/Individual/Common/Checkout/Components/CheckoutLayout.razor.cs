/*
 * Builds the checkout page's list of report preview cards and drives a two-view layout: the
 * preview (header, cards, sticky footer) or the checkout form. The preview list is filtered by the
 * user's country from the settings state. A single boolean, flipped by ToggleCheckoutForm, picks
 * every section's Tailwind classes, prepending "hidden" to whichever view is inactive. Responsive
 * prefixes such as lg:flex and lg:block override that "hidden" at large widths, so the toggle
 * mostly matters on small screens.
 */
using Microsoft.AspNetCore.Components;
using DorvoVan.Common;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Models;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Checkout.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public partial class CheckoutLayout : StatefulComponent
{
    [Inject] public required IStateLoader<CheckoutState> CheckoutState { get; set; }
    [Inject] public required IAppConfig AppConfig { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IStateLoader<SettingsState> SettingsState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }

    [Parameter] public required ReportData ReportData { get; set; }
    [Parameter] public required Action CloseModal { get; set; }

    /// <summary>
    /// Starts false, so the preview and footer show first. Every computed class property below
    /// reads this flag, so changing it restyles the whole layout on the next render.
    /// </summary>
    private bool _mobileCheckoutFormVisible = false;

    private const string SectionWrapperClass = "w-full mx-auto space-y-3 lg:max-w-6xl lg:px-10 lg:mb-5";

    /// <summary>
    /// The lg:flex here overrides a prepended "hidden" at the lg breakpoint, so the header stays
    /// visible on large screens even while the form is shown.
    /// </summary>
    private const string CheckoutHeaderCommonClass = "lg:relative lg:fixed lg:flex flex-col pb-4 pt-6 lg:bg-gray-100 mr-0";

    private const string CheckoutPreviewCommonClass = "flex-initial lg:w-3/5 lg:pr-4 lg:pr-6";

    private const string FormBackIconClass = "text-gray-700 transition duration-200 hover:text-gray-950";

    /// <summary>
    /// The lg:block here keeps the form visible at large widths even when "hidden" is prepended, so
    /// both views can show side by side there.
    /// </summary>
    private const string CheckoutFormCommonClass = "flex-auto lg:block lg:w-2/5 lg:pl-6 mx-auto max-w-screen-sm";

    private const string CheckoutFormHeaderCommonClass = "flex items-center my-4";

    /// <summary>
    /// The lg:hidden here means the footer only ever shows below the lg breakpoint, whatever the
    /// flag says.
    /// </summary>
    private const string CheckoutFooterCommonClass =
        "flex flex-row justify-between shadow-top rounded items-center lg:hidden sticky bottom-0 bg-white -mx-6 px-6 py-4";

    /// <summary>
    /// The body is an expression, so each read builds a fresh list of six items and reads
    /// AppConfig.AppDisplayName again. Only the Form 8949 item sets Country.
    /// </summary>
    private List<CheckoutPreviewItem> PreviewItems => new()
    {
        new CheckoutPreviewItem
        {
            Title = "Short & Long Term Capital Gains Report",
            ImageURL = "/assets/individual/checkout/long_term_gains_report.svg",
            Text = "The short and long term gains report contains all of your gains or losses from your trading history. For each trade, you will be able to view the calculated Cost Basis, Proceeds, and Net Gain/Loss.",
            ImageAlternative = "Long Term Gains Report Example"
        },
        new CheckoutPreviewItem
        {
            Title = "IRS Form 8949",
            Text = AppConfig.AppDisplayName + " will generate and auto-fill this required tax form for you to attach to your return. This report includes all of your short term and long term gains from cryptocurrency trading.",
            ImageURL = "/assets/individual/checkout/form_8949.svg",
            ImageAlternative = "IRS Form 8949 Example",
            Country = Country.USA
        },
        new CheckoutPreviewItem
        {
            Title = "Cryptocurrency Income Report",
            Text = "Your income report allows you to view the Fiat value of all incoming transactions throughout the " +
                   "tax year. This report is split up into Gifts, Mining, and Income to make completing your full return " +
                   "as easy as possible.",
            ImageURL = "/assets/individual/checkout/mining.svg",
            ImageAlternative = "Detailed Transactions Report Example"
        },
        new CheckoutPreviewItem
        {
            Title = "Audit Trail Report",
            Text = "As a part of your tax report, " + AppConfig.AppDisplayName + " will generate an audit trail " +
                   "that details the numbers used for each step in calculating your trading gains. Every single taxable event " +
                   "is shown for your records.",
            ImageURL = "/assets/individual/checkout/long_term_sale.svg",
            ImageAlternative = "Audit Trail Example"
        },
        new CheckoutPreviewItem
        {
            Title = "Tax Loss Harvest Report",
            Text = "Built in tax loss harvesting tools help you offset and reduce your capital gains. Cryptocurrencies with the " +
                   "largest tax savings opportunities appear on the tax loss harvesting report to help you plan your future trades.",
            ImageURL = "/assets/individual/checkout/tax_loss_harvesting.svg",
            ImageAlternative = "Tax Loss Harvesting Example"
        },
        new CheckoutPreviewItem
        {
            Title = "TurboTax / TaxAct Compatibility",
            Text = "Directly import your capital gains and losses from cryptocurrency trading into TurboTax Online or TurboTax desktop versions! After creating your report, "
                   + AppConfig.AppDisplayName + " will generate a CSV for you to upload directly into their platform.",
            ImageURL = "/assets/individual/checkout/integrations.svg",
            ImageAlternative = "TurboTax and TaxAct Logos"
        }
    };

    /// <summary>
    /// Untagged items always pass. Tagged items pass only when the enum's integer value equals the
    /// settings country value. Example: a user whose setting equals (int)Country.USA sees all six
    /// cards, and any other user sees five.
    /// </summary>
    private IEnumerable<CheckoutPreviewItem> PreviewItemsToDisplay => PreviewItems.Where(item =>
        !item.Country.HasValue /* No country means the report applies to everyone */
        || (int)item.Country.Value == SettingsState.Value.Country.Value);

    /// <summary>
    /// The only place the flag changes, so it is the single switch between the preview and form
    /// views.
    /// </summary>
    private void ToggleCheckoutForm() => _mobileCheckoutFormVisible = !_mobileCheckoutFormVisible;

    /// <summary>
    /// Hidden while the form is open, except at lg widths, where lg:flex wins.
    /// </summary>
    private string CheckoutHeaderClass => _mobileCheckoutFormVisible
        ? "hidden " + CheckoutHeaderCommonClass
        : CheckoutHeaderCommonClass;

    /// <summary>
    /// Concatenating a null border class yields an empty string, so the border classes simply drop
    /// out while the form is visible.
    /// </summary>
    private string CheckoutHeaderWrapperClass => SectionWrapperClass + " " + CheckoutHeaderWrapperBorderClass +
                                                 " lg:bg-gray-100 bg-white relative lg:mt-8 top-0 lg:top-auto";
    private string? CheckoutHeaderWrapperBorderClass => _mobileCheckoutFormVisible
        ? null
        : "border-b lg:border-b-0";

    private string CheckoutPreviewClass => _mobileCheckoutFormVisible
        ? "hidden " + CheckoutPreviewCommonClass
        : CheckoutPreviewCommonClass;

    /// <summary>
    /// An open form gets the fast fade-in class from the FadeInAnimation lookup. A closed form gets
    /// "hidden", which only takes effect below lg because of lg:block.
    /// </summary>
    private string CheckoutFormClass => _mobileCheckoutFormVisible
        ? CheckoutFormCommonClass + " " + FadeInAnimation[AnimationDuration.Fast]
        : "hidden " + CheckoutFormCommonClass;

    /// <summary>
    /// This class has no responsive display override, so a prepended "hidden" hides the form header
    /// at every width.
    /// </summary>
    private string CheckoutFormHeaderClass => _mobileCheckoutFormVisible
        ? CheckoutFormHeaderCommonClass
        : "hidden " + CheckoutFormHeaderCommonClass;

    /// <summary>
    /// The reverse of the form: shown while the preview is active, hidden once the form opens.
    /// </summary>
    private string CheckoutFooterClass => _mobileCheckoutFormVisible
        ? "hidden " + CheckoutFooterCommonClass
        : CheckoutFooterCommonClass;
}
