/*
 * Renders up to two stacked alert boxes for the selected tax report, reading the injected report
 * and settings state loaders again on every render. The info alert appears for US users when the
 * selected report has no category key with Id 10. The danger alert appears when the report skipped
 * any transactions. It links to a help article and to the warning-transactions tab. Following the
 * second link first navigates and then invokes the parent's OnClose callback.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.Common;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads.Components;

public class ReportDownloadAlerts : ComponentBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    [Inject]
    public IStateLoader<ReportState> ReportState { get; set; } = null!;

    [Inject]
    public IStateLoader<IndividualState> IndividualState { get; set; } = null!;

    [Inject]
    public IStateLoader<SettingsState> SettingsState { get; set; } = null!;

    /// <summary>
    /// Invoked only after navigating to the review tab, so the parent can dismiss whatever hosts
    /// this component.
    /// </summary>
    [Parameter]
    public required Action OnClose { get; set; }

    /// <summary>
    /// A missing selected report or a null SkippedTxCount coalesces to 0 and hides the warning; a
    /// count of 3 shows it.
    /// </summary>
    private bool ShowHistoricalPriceWarning =>
        (ReportState.Value.SelectedReport?.SkippedTxCount ?? 0) > 0;
    private static string WarningTransactionsUrl =>
        "/individual/transactions?tab=WarningTransactions";

    /// <summary>
    /// Navigation is requested before OnClose runs, so the parent's close logic runs after the
    /// route change has been issued.
    /// </summary>
    private void NavigateToReviewTab()
    {
        Navigator.NavigateTo(WarningTransactionsUrl);
        OnClose.Invoke();
    }

    /// <summary>
    /// The `== false` comparison matters: with no selected report the Any call is skipped and
    /// yields null, and null == false is false, so the alert stays hidden. It shows only when a
    /// report exists and none of its category keys has Id 10.
    /// </summary>
    private bool ShowIrsInfoAlert =>
        SettingsState.Value.Country.Value == (int)Country.USA
        && (
            ReportState.Value.SelectedReport?.CategoryReports.Keys.Any(o =>
                o.Id == 10
            ) == false
        );

    /// <summary>
    /// The palette classes come first and the shared border, rounding, spacing and text classes
    /// follow, so both alerts keep one layout and differ only in color.
    /// </summary>
    private static string WrapperClasses(string colorClasses) =>
        $"{colorClasses} border-solid border rounded mx-8 px-5 py-3.5 text-base text-gray-900";

    private static string IconClasses(string colorClass) => colorClass + $" flex pr-2 select-none";

    private static string HeaderClasses(string colorClass) =>
        $"{colorClass} text-xl font-semibold w-full break-word";

    private static string BodyClasses => $"font-regular text-md text-gray-800 mt-2";

    /// <summary>
    /// Sequence numbers are fixed literals, and the two branches use disjoint ranges (0–16 and
    /// 17–41). Each frame therefore keeps a stable identity whichever alerts are present. New
    /// elements need new unique numbers. Both alerts can render together, and the info alert comes
    /// first.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ShowIrsInfoAlert)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", WrapperClasses("border-primary-300 bg-primary-100"));

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "flex");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", IconClasses("text-primary-500"));
            builder.OpenComponent<Icon>(6);
            builder.AddComponentParameter(7, "Type", IconType.Info);
            builder.AddComponentParameter(8, "Size", Size.ExtraLarge);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", HeaderClasses("text-primary-500"));
            // The nullable Year is written as content followed by " Report Info". With no selected
            // report the branch is not reached, because ShowIrsInfoAlert is false.
            builder.AddContent(11, ReportState.Value.SelectedReport?.Year);
            builder.AddContent(12, " Report Info");
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", BodyClasses);
            builder.AddContent(15, ReportState.Value.SelectedReport?.Year);
            builder.AddContent(
                16,
                " tax forms have not been released by the IRS yet. We will make them available here as soon as they are released."
            );
            builder.CloseElement();

            builder.CloseElement();
        }

        if (ShowHistoricalPriceWarning)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", WrapperClasses("border-danger-200 bg-danger-100"));

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "flex");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", IconClasses("text-danger-300"));
            builder.OpenComponent<Icon>(23);
            builder.AddComponentParameter(24, "Type", IconType.Warning);
            builder.AddComponentParameter(25, "Size", Size.ExtraLarge);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", HeaderClasses("text-danger-300"));
            builder.AddContent(28, "Historical Price Warning");
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(29, "h2");
            builder.AddAttribute(30, "class", BodyClasses);
            builder.AddContent(31, "Refer to ");

            // The guide link opens in a new browser tab through Target.Blank.
            builder.OpenComponent<TextLink>(32);
            builder.AddComponentParameter(
                33,
                "Href",
                "https://help.dorvovan.io/en/articles/4357024-why-am-i-getting-a-historical-price-warning"
            );
            builder.AddComponentParameter(34, "Target", Target.Blank);
            // The child content is a RenderFragment lambda. Its sequence number 36 belongs to the
            // fragment's own builder, not to the outer tree.
            builder.AddComponentParameter(
                35,
                "ChildContent",
                (RenderFragment)(linkContent => linkContent.AddContent(36, "this guide"))
            );
            builder.CloseComponent();

            builder.AddContent(37, " for more details or ");

            // This link has no Href. Clicking it runs NavigateToReviewTab through an EventCallback
            // whose receiver is this component, so the component re-renders after the handler.
            builder.OpenComponent<TextLink>(38);
            builder.AddComponentParameter(
                39,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToReviewTab)
            );
            builder.AddComponentParameter(
                40,
                "ChildContent",
                (RenderFragment)(linkContent =>
                    linkContent.AddContent(41, " Review Historical Price Warnings.")
                )
            );
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
