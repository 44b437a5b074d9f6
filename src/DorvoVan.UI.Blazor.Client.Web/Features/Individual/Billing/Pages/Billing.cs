/*
 * Renders the individual billing page: a title, a heading, and then a loader, an empty-state panel
 * or a table of purchases. Which one appears depends on the billing state's loading status and its
 * purchase list. Each render reads the injected state loaders directly, so changes in those stores
 * show when the component re-renders. Separately, after the first render, a type value in the
 * query string opens a confirmation modal describing what was bought. The helper methods write
 * into the same builder as BuildRenderTree, so their sequence numbers follow one numbering across
 * the class.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Client.Web.Common.Transactions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Common.Table;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Services.CultureInfo;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Billing.Enums;
using DorvoVan.UI.State.Features.Individual.Billing.Models;
using DorvoVan.UI.State.Features.Individual.Billing.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Pages;

[Route("/individual/billing")]
[Layout(typeof(IndividualLayout))]
public class Billing : StatefulComponent
{
    /// <summary>
    /// Supplies the purchases and their loading status; each render reads Value again rather than
    /// keeping a copy.
    /// </summary>
    [Inject] public required IStateLoader<BillingState> BillingState { get; set; }
    /// <summary>
    /// Supplies the user's culture for purchase times and the fiat currency passed along with each
    /// amount.
    /// </summary>
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IRouting Routing { get; set; }
    [Inject] public required ICultureInfoProvider CultureInfoProvider { get; set; }
    [Inject] public required IModalService ModalService { get; set; }

    /// <summary>
    /// Filled from the type query parameter. When it is absent, no confirmation modal is shown.
    /// </summary>
    [Parameter] [SupplyParameterFromQuery] public string? Type { get; set; }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The base call comes before the early return, so the base class's after-render step runs
        // on every render, not only when a modal is due.
        await base.OnAfterRenderAsync(firstRender);

        // Only the first render with a type value opens the modal, so later re-renders do not show
        // it again.
        if (!firstRender || Type is null)
            return;

        var confirmationParameters = new ConfirmationParameters(
            "Purchase Confirmation",
            Type switch
            {
                "report" => "Your report has been purchased.",
                "review" => "Thank you for purchasing an expert review. Our team will reach out to you shortly.",
                _ => "Purchase complete."
            },
            "Accept",
            DisplayType.Secondary
        );

        var options = new ModalOptions
        {
            HideCloseButton = true
        };

        // Awaits the modal but discards its bool result, so the page does the same thing whatever
        // the modal returns.
        await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(confirmationParameters, options);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent",
            (RenderFragment)(title => title.AddContent(2, Routing.TitleForRoute("/individual/billing"))));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "pt-7 px-8 pb-8 bg-gray-100 h-full overflow-x-auto");
        builder.AddMarkupContent(6, "<div class=\"mb-5 text-2xl font-semibold text-gray-950\">Billing</div>");

        // Any loading value other than Loaded shows the loader, so purchases are read only once
        // the state reports them as loaded.
        if (BillingState.Value.LoadingValue == LoadingValue.Loaded)
        {
            if (BillingState.Value.Purchases.IsEmpty)
                BuildEmptyPurchases(builder);
            else
                BuildPurchasesTable(builder);
        }
        else
        {
            // Numbers 77 to 79 come after the helpers' 7 to 76 because every part writes into this
            // one builder. Sequence numbers must mark distinct source positions, so helper ranges
            // and this block must not overlap.
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "flex flex-grow items-center justify-center h-24 bg-white");
            builder.OpenComponent<VerticalLoader>(79);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Static because it uses only fixed text. The button links to the reports page with
    /// Target.Self.
    /// </summary>
    private static void BuildEmptyPurchases(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(7);
        builder.AddComponentParameter(8, "HeaderText", "Billing History");
        builder.AddComponentParameter(9, "Divider", true);
        builder.AddAttribute(10, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(11, "div");
            body.AddAttribute(12, "class", "flex flex-col h-full items-center justify-center space-y-8 mt-10 mb-10");

            body.OpenComponent<EmptyState>(13);
            body.AddComponentParameter(14, "Title", "No purchases for this account");
            body.AddComponentParameter(15, "Message", "You can purchase your first report from the Tax Reports page");
            body.CloseComponent();

            body.OpenComponent<Button>(17);
            body.AddComponentParameter(18, "PrefixIcon", (IconType?)IconType.FileText);
            body.AddComponentParameter(19, "Link", "/individual/reports");
            body.AddComponentParameter(20, "Target", Target.Self);
            body.AddAttribute(21, "ChildContent", (RenderFragment)(content => content.AddContent(22, "View Reports")));
            body.CloseComponent();

            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Hands the purchase list to the generic Table, with the header as a plain fragment and a row
    /// template that calls BuildPurchaseRow once per purchase. Sequence 31 follows the header's 26
    /// to 30.
    /// </summary>
    private void BuildPurchasesTable(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Table<Purchase>>(23);
        builder.AddComponentParameter(24, "Items", BillingState.Value.Purchases);
        builder.AddAttribute(25, "Header", (RenderFragment)BuildTableHeader);
        builder.AddAttribute(31, "RowTemplate",
            (RenderFragment<Purchase>)(purchase => row => BuildPurchaseRow(row, purchase)));
        builder.CloseComponent();
    }

    /// <summary>
    /// These six header cells, the last one blank, line up with the six td cells that
    /// BuildPurchaseRow writes. Adding a column means changing both methods.
    /// </summary>
    private static void BuildTableHeader(RenderTreeBuilder header)
    {
        header.AddMarkupContent(26, "<th class=\"text-left font-medium pl-6 \">DATE</th>");
        header.AddMarkupContent(27, "<th class=\"text-center lg:text-left font-medium lg:w-80\">PURCHASE ID</th>");
        header.AddMarkupContent(28, "<th class=\"text-center lg:text-right font-medium \">TAX SEASON</th>");
        header.AddMarkupContent(29, "<th class=\"text-center font-medium pl-6\">STATUS</th>");
        header.AddMarkupContent(30, "<th class=\"text-right font-medium pr-12\">AMOUNT PAID</th><th class=\"text-right font-medium\"></th>");
    }

    /// <summary>
    /// Writes the cells of one table row for a purchase, reading culture and currency from the
    /// individual state on each call.
    /// </summary>
    private void BuildPurchaseRow(RenderTreeBuilder row, Purchase purchase)
    {
        row.OpenElement(32, "td");
        row.AddAttribute(33, "class", "pl-5 text-left h-16 text-lg");
        row.OpenElement(34, "div");
        row.AddAttribute(35, "class", "flex flex-col lg:flex-row items-start justify-center lg:items-center lg:justify-start");
        row.OpenElement(36, "div");
        // The day part uses the US culture's long date pattern. The time below uses the short time
        // pattern of the user's culture, so the two halves can follow different cultures.
        row.AddContent(37, purchase.Date.Date.ToString("D", CultureInfoProvider.UsCultureInfo()));
        row.CloseElement();
        row.OpenElement(39, "div");
        row.AddAttribute(40, "class", "text-gray-800 lg:ml-2");
        row.AddContent(41, purchase.Date.ToString("t", IndividualState.Value.CultureInfo));
        row.CloseElement();
        row.CloseElement();
        row.CloseElement();

        row.OpenElement(43, "td");
        row.AddAttribute(44, "class", "text-center lg:text-left text-lg");
        row.AddContent(45, purchase.Id);
        row.CloseElement();

        row.OpenElement(47, "td");
        row.AddAttribute(48, "class", "text-center lg:text-right text-lg");
        row.AddContent(49, purchase.Year);
        row.CloseElement();

        row.OpenElement(51, "td");
        row.AddAttribute(52, "class", "text-center pl-6 text-lg");
        // A Paid status gets a check icon beside the status name. Every other status is shown as
        // plain gray text.
        if (purchase.Status == BillingStatusEnum.Paid)
        {
            row.OpenElement(53, "div");
            row.AddAttribute(54, "class", "text-success-300 flex justify-center items-center");
            row.OpenComponent<Icon>(55);
            row.AddComponentParameter(56, "Size", (Size?)Size.Small);
            row.AddComponentParameter(57, "Class", "text-success-300 mr-2");
            row.AddComponentParameter(58, "Type", IconType.CheckCircle);
            row.CloseComponent();
            // The enum is rendered through its ToString, so the label shown is the enum member's
            // name.
            row.AddContent(60, purchase.Status);
            row.CloseElement();
        }
        else
        {
            row.OpenElement(61, "div");
            row.AddAttribute(62, "class", "text-gray-700 text-lg");
            row.AddContent(63, purchase.Status);
            row.CloseElement();
        }
        row.CloseElement();

        row.OpenElement(65, "td");
        row.AddAttribute(66, "class", "text-right text-lg pr-12");
        // Amounts are held in cents. The helper receives them together with the user's fiat
        // currency and produces the text shown in this cell.
        row.AddContent(67, CurrencyHelpers.GetAmountInDollars(purchase.AmountInCents, IndividualState.Value.FiatCurrency.Value));
        row.CloseElement();

        row.OpenElement(69, "td");
        row.AddAttribute(70, "class", "text-right text-lg");
        // The cell is always emitted so the columns stay aligned. The external-link button appears
        // only when an invoice URL is present, and it opens with Target.Blank.
        if (!string.IsNullOrEmpty(purchase.HostedInvoiceUrl))
        {
            row.OpenComponent<IconButton>(71);
            row.AddComponentParameter(72, "Link", purchase.HostedInvoiceUrl);
            row.AddComponentParameter(73, "Target", Target.Blank);
            row.AddComponentParameter(74, "Size", (Size?)Size.Large);
            row.AddComponentParameter(75, "DisplayType", (DisplayType?)DisplayType.Ghost);
            row.AddComponentParameter(76, "Icon", IconType.ExternalLink);
            row.CloseComponent();
        }
        row.CloseElement();
    }
}
