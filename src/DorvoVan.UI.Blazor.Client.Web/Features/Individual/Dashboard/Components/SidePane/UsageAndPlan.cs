/*
 * Renders the usage-and-plan card for the selected report year: the plan name, a billable
 * transaction count with an explanatory tooltip, a progress bar, an upgrade button when the report
 * needs purchase, and a pricing link. Data comes from three injected states, and the computed
 * properties re-read them on every access, so each render reflects the current report and that
 * year's billing progress. Until the report and the year's tier progress are both loaded, a
 * skeleton of roughly the same layout is shown instead. The Upgrade button opens the checkout
 * modal for the selected report.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Modals;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Common.Progress;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Billing.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.SidePane;

public class UsageAndPlan : StatefulComponent
{
    [Inject] public required IStateLoader<ReportState> ReportState { get; set; }
    /// <summary>
    /// Injected as a plain Fluxor state, unlike the others, which go through the state loader
    /// wrapper.
    /// </summary>
    [Inject] public required Fluxor.IState<DorvoVan.UI.State.Features.Individual.Billing.Store.BillingState> BillingState { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }

    /// <summary>
    /// Null when no report is selected.
    /// </summary>
    private int? ReportYear => ReportState.Value.SelectedReport?.Year;
    /// <summary>
    /// Looks up tier progress by the report year, using key 0 when no report is selected; a missing
    /// key yields null. For example, with a 2023 report selected and no 2023 entry in the
    /// dictionary, this is null and the card stays on the skeleton.
    /// </summary>
    private BillingTierProgress? BillingTierProgress => BillingState.Value.BillingTierProgressByYear.GetValueOrDefault(ReportYear ?? 0);
    /// <summary>
    /// True only when a report is selected and it requires purchase; a null report gives false.
    /// </summary>
    private bool NeedsUpgrade => ReportState.Value.SelectedReport is { RequiresPurchase: true };
    
    /// <summary>
    /// Reads the selected report when the button is clicked, not when the card renders, and uses
    /// the options defined on the modal type.
    /// </summary>
    private void OpenCheckoutModal() => ModalService.Show<CheckoutModal, CheckoutParameters, bool>(new CheckoutParameters(ReportState.Value.SelectedReport),
        CheckoutModal.ModalOptions
    );

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Portlet>(0);
        __builder.AddComponentParameter(1, "HeaderText", "Usage and plan");
        __builder.AddComponentParameter(2, "Class", "py-3 cursor-default");
        __builder.AddAttribute(3, "Body", (RenderFragment)(body =>
        {
            // Both loads must finish. Because the ?. yields null when no progress entry exists, a
            // missing year also falls to the skeleton branch.
            if (ReportState.Value.LoadingValue is LoadingValue.Loaded && BillingTierProgress?.LoadingValue is LoadingValue.Loaded)
            {
                body.OpenElement(4, "div");
                body.AddAttribute(5, "class", "px-6 mt-3 flex flex-col w-full");

                body.OpenElement(6, "p");
                body.AddAttribute(7, "class", "text-lg font-medium space-x-1.5");
                body.OpenElement(8, "span");
                // The ! relies on the guard above: LoadingValue could only be Loaded if the lookup
                // returned an object.
                body.AddContent(9, BillingTierProgress!.TierName);
                body.AddContent(10, " Plan");
                body.CloseElement();
                // Uses the same flag as the Upgrade button further down, so the badge and the
                // button appear together.
                if (NeedsUpgrade)
                {
                    // Fixed markup, inserted as raw HTML without separate element frames.
                    body.AddMarkupContent(11, "<span class=\"text-base text-warning-400\">Needs upgrade</span>");
                }
                body.CloseElement();

                body.OpenElement(13, "div");
                body.AddAttribute(14, "class", "text-md flex items-center space-x-1 mt-2");
                body.OpenElement(15, "span");
                body.AddAttribute(16, "class", "text-gray-950");
                // Formatting of the progress text is left to the model, which is given the
                // individual's culture.
                body.AddContent(17, BillingTierProgress!.ToDisplayString(IndividualState.Value.CultureInfo));
                body.CloseElement();

                body.OpenComponent<Tooltip>(19);
                body.AddComponentParameter(20, "Placement", Placement.Bottom);
                body.AddComponentParameter(21, "WrapperClass", "flex items-center");
                body.AddAttribute(22, "ContentRenderFragment", (RenderFragment)(content =>
                {
                    content.OpenElement(23, "div");
                    content.AddAttribute(24, "class", "flex flex-col gap-y-1 text-left text-gray-800 text-base font-medium leading-[1.125rem] px-1");
                    // The breakdown shows only when some micro transactions are rebated; with
                    // none, a generic explanation stands in.
                    if (BillingTierProgress is { RebatableMicroTxCount: > 0 })
                    {
                        content.OpenElement(25, "div");
                        content.AddContent(26, "Total transactions: ");
                        // N0 gives grouped digits with no decimals in the user's culture; for
                        // example, 12345 becomes 12,345 under an English-US culture. If no report
                        // is selected, the chain yields null and nothing is written.
                        content.AddContent(27, ReportState.Value.SelectedReport?.TotalTxCount.ToString("N0", IndividualState.Value.CultureInfo));
                        content.CloseElement();

                        content.OpenElement(29, "div");
                        content.AddContent(30, "Micro transactions: ");
                        content.OpenElement(31, "span");
                        content.AddAttribute(32, "class", "text-success-300");
                        // A literal minus sign is written before the count, so 150 rebated micro
                        // transactions show as -150.
                        content.AddContent(33, "-");
                        content.AddContent(34, BillingTierProgress!.RebatableMicroTxCount);
                        content.CloseElement();
                        content.CloseElement();

                        content.OpenElement(36, "div");
                        content.AddAttribute(37, "class", "text-gray-950 border-t pt-1");
                        content.AddContent(38, "Billable transactions: ");
                        // Current is displayed as given; this code does not subtract the micro
                        // count from the total itself.
                        content.AddContent(39, BillingTierProgress!.Current);
                        content.CloseElement();
                    }
                    else
                    {
                        // Added as raw markup, so the br tag produces a real line break.
                        content.AddMarkupContent(40, "<div>The number of billable transactions<br> for the selected tax year.</div>");
                    }
                    content.CloseElement();
                }));
                // The tooltip wraps this icon; ContentRenderFragment above is what it shows.
                body.AddAttribute(41, "ChildContent", (RenderFragment)(child =>
                {
                    child.OpenComponent<Icon>(42);
                    child.AddComponentParameter(43, "Class", "text-gray-600");
                    child.AddComponentParameter(44, "Type", IconType.QuestionMarkCircle);
                    child.AddComponentParameter(45, "Size", Size.Small);
                    child.CloseComponent();
                }));
                body.CloseComponent();
                body.CloseElement();

                body.OpenComponent<ProgressBar>(47);
                body.AddComponentParameter(48, "Class", "mt-1.5");
                // Percent goes to the bar unchanged; no clamping happens here.
                body.AddComponentParameter(49, "Progress", BillingTierProgress!.Percent);
                body.AddComponentParameter(50, "Size", Size.ExtraSmall);
                body.AddComponentParameter(51, "BackgroundColorClass", "bg-gray-300");
                body.AddComponentParameter(52, "Rounded", true);
                body.CloseComponent();

                body.OpenElement(54, "div");
                body.AddAttribute(55, "class", "flex items-center mt-4 space-x-4");
                if (NeedsUpgrade)
                {
                    body.OpenComponent<Button>(56);
                    body.AddComponentParameter(57, "Size", Size.Small);
                    body.AddComponentParameter(58, "DisplayType", DisplayType.Info);
                    // Creating the callback with this as receiver makes the component re-render
                    // after the click handler runs.
                    body.AddComponentParameter(59, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenCheckoutModal));
                    body.AddAttribute(60, "ChildContent", (RenderFragment)(child =>
                    {
                        child.AddContent(61, "Upgrade");
                    }));
                    body.CloseComponent();
                }
                // The pricing link is shown whether or not an upgrade is needed, after the Upgrade
                // button when one is present.
                body.OpenComponent<TextLink>(62);
                body.AddComponentParameter(63, "Class", "text-base font-semibold");
                body.AddComponentParameter(64, "Href", "https://dorvovan.io/pricing");
                body.AddComponentParameter(65, "Target", Target.Blank);
                body.AddAttribute(66, "ChildContent", (RenderFragment)(child =>
                {
                    child.AddContent(67, "Pricing Help Guide ");
                    child.OpenComponent<Icon>(68);
                    child.AddComponentParameter(69, "Type", IconType.Link);
                    child.AddComponentParameter(70, "Size", Size.ExtraSmall);
                    child.AddComponentParameter(71, "Class", "ml-1.5");
                    child.CloseComponent();
                }));
                body.CloseComponent();
                body.CloseElement();

                body.CloseElement();
            }
            else
            {
                // The placeholders follow the loaded layout row by row: the plan title, the count
                // with a circle for the icon, the progress bar, and two button-sized blocks. Their
                // sequence numbers continue past those of the loaded branch, so the two branches
                // never share frame numbers.
                body.OpenElement(72, "div");
                body.AddAttribute(73, "class", "px-6 mt-3 flex flex-col w-full");

                body.OpenElement(74, "p");
                body.AddAttribute(75, "class", "text-lg font-medium space-x-1.5 flex items-end");
                body.OpenComponent<Skeleton>(76);
                body.AddComponentParameter(77, "SkeletonType", SkeletonType.Line);
                body.AddComponentParameter(78, "Height", "h-5");
                body.AddComponentParameter(79, "Width", "w-52");
                body.CloseComponent();
                body.CloseElement();

                body.OpenElement(81, "div");
                body.AddAttribute(82, "class", "text-md flex items-center space-x-1 mt-3");
                body.OpenComponent<Skeleton>(83);
                body.AddComponentParameter(84, "SkeletonType", SkeletonType.Line);
                body.AddComponentParameter(85, "Height", "h-4");
                body.AddComponentParameter(86, "Width", "w-14");
                body.CloseComponent();
                body.OpenComponent<Skeleton>(88);
                body.AddComponentParameter(89, "SkeletonType", SkeletonType.Circle);
                body.AddComponentParameter(90, "Height", "h-4");
                body.AddComponentParameter(91, "Width", "w-4");
                body.CloseComponent();
                body.CloseElement();

                body.OpenElement(93, "div");
                body.AddAttribute(94, "class", "mt-2");
                body.OpenComponent<Skeleton>(95);
                body.AddComponentParameter(96, "SkeletonType", SkeletonType.Line);
                body.AddComponentParameter(97, "Height", "h-1.5");
                body.CloseComponent();
                body.CloseElement();

                body.OpenElement(99, "div");
                body.AddAttribute(100, "class", "flex items-center mt-4 mb-2 space-x-3");
                body.OpenComponent<Skeleton>(101);
                body.AddComponentParameter(102, "SkeletonType", SkeletonType.Line);
                body.AddComponentParameter(103, "Height", "h-6");
                body.AddComponentParameter(104, "Width", "w-20");
                body.CloseComponent();
                body.OpenComponent<Skeleton>(106);
                body.AddComponentParameter(107, "SkeletonType", SkeletonType.Line);
                body.AddComponentParameter(108, "Height", "h-6");
                body.AddComponentParameter(109, "Width", "w-28");
                body.CloseComponent();
                body.CloseElement();

                body.CloseElement();
            }
        }));
        __builder.CloseComponent();
    }
}
