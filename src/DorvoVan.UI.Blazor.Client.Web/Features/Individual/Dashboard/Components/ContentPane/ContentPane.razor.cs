/*
 * Builds the individual dashboard's main content pane in code, reading two state loaders, one for
 * the individual and one for reports. Until both loaders are loaded it shows a spinner portlet.
 * After that it shows either an empty state when no reports exist, or a view picked from the
 * selected report's status, followed by an assistance card. The completed view can stack two
 * warning alerts, both worked out from the selected report's figures, above a chart portlet and a
 * summary. The in-progress view's Refresh button dispatches a request to reload report options for
 * the selected report's year.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Alert;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Helpers;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane;

/// <summary>
/// Holds no fields of its own beyond constants and injected services; every displayed value is read
/// from state on each render, so output follows state changes without local caching.
/// </summary>
public class ContentPane : StatefulComponent
{
    private const string WarningTransactionsUrl = "/individual/transactions?tab=WarningTransactions";
    private const string EmptyStatePortletClasses = "h-104.25 p-6 flex-1";
    private const string EmptyStatePortletContentClasses = "flex flex-col h-full items-center justify-center bg-white border rounded";
    private const string HistoricalPriceGuideUrl = "https://help.example/en/articles/4357024-why-am-i-getting-a-historical-price-warning";
    private const string HelpCenterUrl = "https://help.example/en/";

    /// <summary>
    /// Each loader exposes a LoadingState, which gates rendering, and a Value holding the current
    /// state snapshot.
    /// </summary>
    [Inject] public required IStateLoader<ReportState> ReportState { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IAppConfig AppConfig { get; set; }

    /// <summary>
    /// Null when no report is selected; most of the derived properties below read through it with
    /// null-conditional access.
    /// </summary>
    private ReportData? SelectedReport => ReportState.Value.SelectedReport;
    /// <summary>
    /// A null report makes SkippedTxCount null, and a null comparison is false, so no report means
    /// no historical-price warning.
    /// </summary>
    private bool MissingHistoricalPrice => SelectedReport?.SkippedTxCount > 0;

    /// <summary>
    /// Wired to the Refresh button in the in-progress view.
    /// </summary>
    private void ReloadReport()
    {
        // Nothing is dispatched unless a report id is selected; otherwise it asks for report
        // options for the current individual and passes the selected report's year as
        // PreferredYear.
        if (ReportState.Value.SelectedReportId.HasValue)
        {
            Dispatcher.Dispatch(new LoadReportOptionsRequestAction(IndividualState.Value.IndividualId)
            {
                PreferredYear = SelectedReport.Year
            });
        }
    }

    /// <summary>
    /// Formats integer zero as currency with no decimal places in the individual's culture, giving
    /// for example "$0" under en-US, so the cost-basis text matches the user's locale.
    /// </summary>
    private string ZeroDollars => 0.ToString("C0", IndividualState.Value.CultureInfo);

    /// <summary>
    /// Threshold is 10% of the capital gains total when that total is positive, and zero otherwise.
    /// For a total of 5000 it yields 500; a null report or a negative total both yield zero.
    /// </summary>
    private BigDecimal CapitalGainsTotalPercentage => (SelectedReport?.CapitalGainsTotal ?? BigDecimal.Zero) > BigDecimal.Zero
        ? (SelectedReport.CapitalGainsTotal * 0.1)!.Value
        : BigDecimal.Zero;

    /// <summary>
    /// True only when the threshold is positive and the potential report impact exceeds it. With
    /// gains of 5000 (threshold 500), an impact of 600 raises the warning and an impact of 400 does
    /// not; when gains are zero or below, it never fires.
    /// </summary>
    private bool MissingCostBasis =>
        CapitalGainsTotalPercentage > BigDecimal.Zero &&
        SelectedReport?.PotentialReportImpactTotal > BigDecimal.Zero &&
        SelectedReport.PotentialReportImpactTotal > CapitalGainsTotalPercentage;

    /// <summary>
    /// Null when no report is selected, in which case both texts below fall to their singular
    /// branch.
    /// </summary>
    private int? HistoricalPriceWarningCount => SelectedReport?.SkippedTxCount;

    /// <summary>
    /// Any count above one gives a numbered plural header, such as "3 Historical Price Warnings"; a
    /// count of one gives the unnumbered singular.
    /// </summary>
    private string MissingHistoricalPriceHeader =>
        HistoricalPriceWarningCount > 1
            ? $"{HistoricalPriceWarningCount} Historical Price Warnings"
            : "Historical Price Warning";

    /// <summary>
    /// The singular branch hard-codes "1 transaction"; it is only shown when MissingHistoricalPrice
    /// holds, so the count is at least one there.
    /// </summary>
    private string HistoricalPriceWarningMessage =>
        HistoricalPriceWarningCount > 1
            ? $"{HistoricalPriceWarningCount} transactions were skipped because they were missing historical price information. {HistoricalPriceWarningBody}"
            : $"1 transaction was skipped because it was missing historical price information. {HistoricalPriceWarningBody}";

    /// <summary>
    /// Ends with "Refer to" because the alert appends a "this guide" link straight after it.
    /// Changing this ending breaks the rendered sentence.
    /// </summary>
    private string HistoricalPriceWarningBody =>
        $"This may result in an inaccurate report. Historical price warnings appear when {AppConfig.AppDisplayName} is unable to fetch the price of a specific asset. Refer to";

    private int? Year => SelectedReport?.Year;
    private string ReportInProgressTitle => $"Your {Year} report is in progress";
    private string ReportOutdatedTitle => $"Your {Year} report is outdated";
    /// <summary>
    /// Both the failed title and the failed message switch on MissingHistoricalPrice, matching the
    /// choice of button in RenderReportFailed.
    /// </summary>
    private string ReportFailedTitle => MissingHistoricalPrice
        ? $"We weren't able to generate your {Year} report due to historical price warnings."
        : $"We weren't able to generate your {Year} report.";
    private string ReportFailedMessage => MissingHistoricalPrice
        ? "Please fix historical price warnings to get this resolved!"
        : "Reach out to our Support Team to get this resolved!";
    /// <summary>
    /// Fade-in class looked up once for the normal duration and shared by both warning alerts.
    /// </summary>
    private static string WarningClass => FadeInAnimation[AnimationDuration.Normal];

    /// <summary>
    /// All children go inside one grid div, so every branch below renders as grid items.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "grid grid-cols-1 gap-5 md:gap-6 lg:mr-6 lg:w-4/6 xl:w-3/4 w-full mb-6 2xl:w-4/5");

        // Both loaders must be Loaded. If either one is still loading or has failed, the loading
        // portlet is shown, even when the other is ready.
        if (IndividualState.LoadingState == LoadingValue.Loaded && ReportState.LoadingState == LoadingValue.Loaded)
        {
            if (ReportState.Value.HasReportsAvailable)
            {
                // A null selected report, or a status not listed here, renders no report view, but
                // the assistance card below is still added.
                switch (SelectedReport?.ReportStatus)
                {
                    case ReportStatus.Success:
                        RenderCompletedReport(builder);
                        break;
                    case ReportStatus.NotStarted:
                    case ReportStatus.Queued:
                    case ReportStatus.InProgress:
                        RenderReportInProgress(builder);
                        break;
                    case ReportStatus.Failed:
                    case ReportStatus.Canceled:
                        RenderReportFailed(builder);
                        break;
                    case ReportStatus.Outdated:
                        RenderReportOutdated(builder);
                        break;
                }

                // Sequence numbers are fixed literals, one per call site. Blazor's diffing matches
                // frames across renders by them, so each must stay a constant and must not be
                // reused at another site.
                builder.OpenComponent<AssistanceCard>(113);
                builder.CloseComponent();
            }
            else
            {
                RenderNoReports(builder);
            }
        }
        else
        {
            RenderLoading(builder);
        }

        builder.CloseElement();
    }

    private void RenderCompletedReport(RenderTreeBuilder builder)
    {
        // Historical-price alert: expandable, small, and with a primary-styled icon, unlike the
        // cost-basis alert below.
        if (MissingHistoricalPrice)
        {
            builder.OpenComponent<Alert>(2);
            builder.AddComponentParameter(3, "HeaderText", MissingHistoricalPriceHeader);
            builder.AddComponentParameter(4, "DisplayType", DisplayType.Warning);
            builder.AddComponentParameter(5, "Icon", IconType.Warning);
            builder.AddComponentParameter(6, "IconDisplayType", DisplayType.Primary);
            builder.AddComponentParameter(7, "Expandable", true);
            builder.AddComponentParameter(8, "Size", Size.Small);
            builder.AddComponentParameter(9, "Class", WarningClass);
            // The child content finishes the message sentence with the help guide link (new tab)
            // and then a link to the warning-transactions tab. The literal spaces keep the link
            // text apart from the surrounding words.
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(alert =>
            {
                alert.AddContent(11, HistoricalPriceWarningMessage);
                alert.AddMarkupContent(12, " ");
                alert.OpenComponent<TextLink>(13);
                alert.AddComponentParameter(14, "Href", HistoricalPriceGuideUrl);
                alert.AddComponentParameter(15, "Class", "border-none");
                alert.AddComponentParameter(16, "Target", Target.Blank);
                alert.AddAttribute(17, "ChildContent", (RenderFragment)(link => link.AddContent(18, "this guide")));
                alert.CloseComponent();
                alert.AddMarkupContent(19, " for more details or ");
                alert.OpenComponent<TextLink>(20);
                alert.AddComponentParameter(21, "Href", WarningTransactionsUrl);
                alert.AddAttribute(22, "ChildContent", (RenderFragment)(link => link.AddContent(23, " Review Historical Price Warnings.")));
                alert.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Shown independently of the historical-price alert, so a completed report can display
        // both alerts.
        if (MissingCostBasis)
        {
            builder.OpenComponent<Alert>(24);
            builder.AddComponentParameter(25, "HeaderText", "Missing Cost Basis");
            builder.AddComponentParameter(26, "DisplayType", DisplayType.Warning);
            builder.AddComponentParameter(27, "Icon", IconType.Warning);
            builder.AddComponentParameter(28, "IconDisplayType", DisplayType.Secondary);
            builder.AddComponentParameter(29, "Expandable", true);
            builder.AddComponentParameter(30, "Class", WarningClass);
            builder.AddComponentParameter(31, "Size", Size.Small);
            builder.AddAttribute(32, "ChildContent", (RenderFragment)(alert =>
            {
                alert.OpenElement(33, "div");
                alert.AddAttribute(34, "class", "flex flex-col");
                // The zero-cost-basis amount is inserted twice through ZeroDollars, so both
                // mentions follow the individual's culture.
                alert.AddMarkupContent(35, "You have transactions that are missing cost basis and are inflating your net capital gains. For these transactions, DorvoVan assumes a cost basis of ");
                alert.AddContent(36, ZeroDollars);
                alert.AddContent(37, " for tax reporting purposes. You can reduce your gains by fixing the missing basis, or you can ignore and submit your tax reports with the ");
                alert.AddContent(38, ZeroDollars);
                alert.AddMarkupContent(39, " cost basis (this is allowed by tax authorities).\n");
                // Navigates in the same tab to the missing-basis troubleshooting page.
                alert.OpenComponent<Button>(40);
                alert.AddComponentParameter(41, "DisplayType", DisplayType.Warning);
                alert.AddComponentParameter(42, "Link", "/individual/missing-basis-troubleshooting");
                alert.AddComponentParameter(43, "Target", Target.Self);
                alert.AddComponentParameter(44, "Class", "mt-4 w-min");
                alert.AddAttribute(45, "ChildContent", (RenderFragment)(button => button.AddContent(46, "Troubleshoot Issue")));
                alert.CloseComponent();
                alert.CloseElement();
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<Portlet>(47);
        builder.AddComponentParameter(48, "Class", "min-h-160 sm:min-h-full sm:h-104.25 p-0 sm:p-6 flex-1");
        builder.AddComponentParameter(49, "Divider", false);
        builder.AddAttribute(50, "Body", (RenderFragment)(body =>
        {
            // The chart renders only when the report's chart values are loaded; a null ChartValues
            // compares unequal, so the loader is shown instead.
            if (SelectedReport?.ChartValues?.LoadingValue == LoadingValue.Loaded)
            {
                // The chart is wrapped in an error boundary, so a chart failure is contained there
                // and the rest of the pane keeps rendering.
                body.OpenComponent<ChartErrorBoundary>(51);
                body.AddAttribute(52, "ChildContent", (RenderFragment)(chart =>
                {
                    chart.OpenComponent<CapitalGainsChart>(53);
                    chart.AddComponentParameter(54, "SelectedReport", SelectedReport);
                    chart.CloseComponent();
                }));
                body.CloseComponent();
                // Returning here ends the body fragment, so the loader markup below is only
                // emitted when the chart is not.
                return;
            }

            body.OpenElement(55, "div");
            body.AddAttribute(56, "class", "flex flex-grow items-center justify-center h-full");
            body.OpenComponent<VerticalLoader>(57);
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(58, "\n");
        builder.OpenComponent<ReportSummary.ReportSummary>(59);
        // The summary gets the same computed MissingCostBasis flag that decided whether the
        // cost-basis alert appeared.
        builder.AddComponentParameter(60, "MissingCostBasis", MissingCostBasis);
        builder.CloseComponent();
    }

    /// <summary>
    /// Used for the NotStarted, Queued and InProgress statuses; the title embeds the selected year.
    /// </summary>
    private void RenderReportInProgress(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(61);
        builder.AddComponentParameter(62, "Class", EmptyStatePortletClasses);
        builder.AddComponentParameter(63, "Divider", false);
        builder.AddAttribute(64, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(65, "div");
            body.AddAttribute(66, "class", EmptyStatePortletContentClasses);
            body.OpenComponent<EmptyState>(67);
            body.AddComponentParameter(68, "Title", ReportInProgressTitle);
            body.AddComponentParameter(69, "Message", "Please wait, your report is being calculated.");
            body.AddAttribute(70, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<Button>(71);
                content.AddComponentParameter(72, "Class", "mt-6");
                content.AddComponentParameter(73, "DisplayType", DisplayType.Tertiary);
                // The callback is bound to this component, so the component re-renders after
                // ReloadReport dispatches its request.
                content.AddComponentParameter(74, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ReloadReport));
                content.AddComponentParameter(75, "PrefixIcon", IconType.Refresh);
                content.AddComponentParameter(76, "Size", Size.Small);
                content.AddAttribute(77, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(78, "<div class=\"pl-1\">Refresh</div>")));
                content.CloseComponent();
            }));
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Used for the Failed and Canceled statuses.
    /// </summary>
    private void RenderReportFailed(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(79);
        builder.AddComponentParameter(80, "Class", EmptyStatePortletClasses);
        builder.AddComponentParameter(81, "Divider", false);
        builder.AddAttribute(82, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(83, "div");
            body.AddAttribute(84, "class", EmptyStatePortletContentClasses);
            body.OpenComponent<EmptyState>(85);
            body.AddComponentParameter(86, "Title", ReportFailedTitle);
            body.AddComponentParameter(87, "Message", ReportFailedMessage);
            body.AddAttribute(88, "ChildContent", (RenderFragment)(content =>
            {
                // With skipped transactions, the only button links to the warning transactions;
                // the return stops the Get Help button from being added as well.
                if (MissingHistoricalPrice)
                {
                    content.OpenComponent<Button>(89);
                    content.AddComponentParameter(90, "Link", WarningTransactionsUrl);
                    content.AddComponentParameter(91, "Class", "mt-6");
                    content.AddComponentParameter(92, "DisplayType", DisplayType.Tertiary);
                    content.AddComponentParameter(93, "Size", Size.Small);
                    content.AddAttribute(94, "ChildContent", (RenderFragment)(button => button.AddContent(95, "Fix Warnings")));
                    content.CloseComponent();
                    return;
                }

                // Otherwise the button opens the help center in a new tab.
                content.OpenComponent<Button>(96);
                content.AddComponentParameter(97, "Link", HelpCenterUrl);
                content.AddComponentParameter(98, "Target", Target.Blank);
                content.AddComponentParameter(99, "Class", "mt-6");
                content.AddComponentParameter(100, "DisplayType", DisplayType.Tertiary);
                content.AddComponentParameter(101, "Size", Size.Small);
                content.AddAttribute(102, "ChildContent", (RenderFragment)(button => button.AddContent(103, "Get Help")));
                content.CloseComponent();
            }));
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The outdated view has no action button, only a title and a message.
    /// </summary>
    private void RenderReportOutdated(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(104);
        builder.AddComponentParameter(105, "Class", EmptyStatePortletClasses);
        builder.AddComponentParameter(106, "Divider", false);
        builder.AddAttribute(107, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(108, "div");
            body.AddAttribute(109, "class", EmptyStatePortletContentClasses);
            body.OpenComponent<EmptyState>(110);
            body.AddComponentParameter(111, "Title", ReportOutdatedTitle);
            body.AddComponentParameter(112, "Message", "Please contact support for more information.");
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Static because it reads no instance state; the empty-state component supplies all of its
    /// content.
    /// </summary>
    private static void RenderNoReports(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(114);
        builder.AddComponentParameter(115, "Class", EmptyStatePortletClasses);
        builder.AddComponentParameter(116, "Divider", false);
        builder.AddAttribute(117, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(118, "div");
            body.AddAttribute(119, "class", EmptyStatePortletContentClasses);
            body.OpenComponent<ReportsPageEmptyState>(120);
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Static like RenderNoReports. Unlike the other portlets it does not pass Divider, so the
    /// Portlet's default applies.
    /// </summary>
    private static void RenderLoading(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(121);
        builder.AddComponentParameter(122, "Class", EmptyStatePortletClasses);
        builder.AddAttribute(123, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(124, "div");
            body.AddAttribute(125, "class", "flex flex-col h-full items-center justify-center");
            body.OpenComponent<VerticalLoader>(126);
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.CloseComponent();
    }
}
