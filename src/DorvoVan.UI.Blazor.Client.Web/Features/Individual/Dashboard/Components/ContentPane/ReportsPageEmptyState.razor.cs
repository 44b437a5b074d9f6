/*
 * Shows the reports page empty state by feeding EmptyState a title, a message and a single button,
 * all chosen by whether loading reports failed in ReportState. On failure, the button dispatches a
 * fresh load-report-options request for the current individual. Otherwise, the button navigates to
 * the import page. The failure flag is read at render time, so the header, body and button always
 * agree within one render.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane;

public class ReportsPageEmptyState : ComponentBase
{
    [Inject]
    public required NavigationManager Navigator { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IStateLoader<ReportState> ReportState { get; set; }

    /// <summary>
    /// Read from report state on every access rather than stored, so all three choices in a render
    /// use the same current value.
    /// </summary>
    private bool ShowFailureState => ReportState.Value.LoadReportsFailed;

    private void GoToImport()
    {
        Navigator.NavigateTo("/individual/import");
    }

    /// <summary>
    /// Takes IndividualId from individual state at click time, not at render time.
    /// </summary>
    private void RefreshReports()
    {
        Dispatcher.Dispatch(new LoadReportOptionsRequestAction(IndividualState.Value.IndividualId));
    }

    private string EmptyStateHeader => ShowFailureState
        ? "Failed to load reports."
        : "Add your cryptocurrency data to get started";

    private string EmptyStateBody => ShowFailureState
        ? "Please contact support if the error persists."
        : "Start building your tax report by importing transactions";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<EmptyState>(0);
        __builder.AddComponentParameter(1, "Title", EmptyStateHeader);
        __builder.AddComponentParameter(2, "Message", EmptyStateBody);
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder2)
        {
            // Exactly one button is rendered. Both variants share the mt-6 spacing below the
            // message and differ only in icon, label and click action.
            if (ShowFailureState)
            {
                __builder2.OpenComponent<Button>(4);
                __builder2.AddComponentParameter(5, "PrefixIcon", (IconType?)IconType.ExclamationTriangle);
                __builder2.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, RefreshReports));
                __builder2.AddComponentParameter(7, "Class", "mt-6");
                __builder2.AddAttribute(8, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(9, "Reload Reports");
                });
                __builder2.CloseComponent();
            }
            else
            {
                __builder2.OpenComponent<Button>(10);
                __builder2.AddComponentParameter(11, "PrefixIcon", (IconType?)IconType.Import);
                __builder2.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, GoToImport));
                __builder2.AddComponentParameter(13, "Class", "mt-6");
                __builder2.AddAttribute(14, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
                {
                    __builder3.AddContent(15, "Import Transactions");
                });
                __builder2.CloseComponent();
            }
        });
        __builder.CloseComponent();
    }
}
