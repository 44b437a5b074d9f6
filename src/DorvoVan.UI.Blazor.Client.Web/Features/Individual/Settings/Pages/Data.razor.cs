/*
 * Renders the data settings page, which exports transaction history and deletes transactions or
 * API keys. The render tree is built by hand, and clicks go to one of three handlers. Each handler
 * dispatches a Fluxor request action, awaits that action's Result task and may show a snackbar for
 * the outcome. Both delete handlers first require confirmation through DeleteModal. Rendering
 * reads the two injected state loaders: the export loading value swaps in an overlay, a spinner
 * and a cursor class, and the individual delete state decides whether a loader or the delete
 * button appears.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Layouts;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.DeleteModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Overlays;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAPIKeys;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.ExportTransactions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Pages;

/// <summary>
/// The same route literal is passed to Routing.TitleForRoute in BuildRenderTree, so the two must be
/// changed together or the page title lookup uses a different route.
/// </summary>
[Route("/individual/settings/data")]
[Layout(typeof(SettingsLayout))]
public class Data : StatefulComponent
{
    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IStateLoader<SettingsState> SettingsState { get; set; }

    [Inject]
    public required IRouting Routing { get; set; }

    /// <summary>
    /// The export row has no disabled state, so this early return is what stops repeated clicks
    /// from dispatching another export while the current one is still Loading.
    /// </summary>
    private async Task ExportTransactionHistory()
    {
        if (SettingsState.Value.ExportTransactionsLoadingValue == LoadingValue.Loading)
        {
            return;
        }

        var action = new ExportTransactionsActionRequest();
        Dispatcher.Dispatch(action);

        // The task resolves to a bool: true shows the success snackbar, and false shows nothing
        // from this page.
        var success = await action.Result.Task;
        if (success)
        {
            SnackbarService.Add("Transaction history downloaded successfully", DorvoVan.UI.Common.Enums.DisplayType.Success);
        }
    }

    private async Task ShowDeleteTransactionsModal()
    {
        const string title = "Delete Transactions";
        const string message = "Deleting transactions history is permanent and cannot be undone! Are you sure you want to continue?";
         
        var parameters = new DeleteParameters(title, message);
        // The modal yields a bool, and any false result stops the flow before anything is
        // dispatched.
        var confirmed = await ModalService.Show<DeleteModal, DeleteParameters, bool>(parameters, DefaultOptions.StandardHideCloseButton);

        if (!confirmed)
        {
            return;
        }

        // The deleteAll flag set to true targets every transaction rather than a chosen set.
        var action = new DeleteTransactionsRequestAction(null, deleteAll: true);
        Dispatcher.Dispatch(action);

        var success = await action.Result.Task;
        // A false result is reported as an informational "No transactions found." rather than as
        // an error, and a true result shows nothing here.
        if (!success)
        {
            SnackbarService.Add("No transactions found.", DorvoVan.UI.Common.Enums.DisplayType.Info);
        }
    }

        /// <summary>
        /// Follows the same confirm, dispatch and await sequence as the transactions handler, but
        /// only success is announced, and a false result is silent.
        /// </summary>
        private async Task ShowDeleteApiKeysModal()
    {
        const string title = "Delete API Keys";
        const string message = "Deleting all your API Keys is permanent and cannot be undone! Are you sure you want to continue?";
         
        var parameters = new DeleteParameters(title, message);
        var confirmed = await ModalService.Show<DeleteModal, DeleteParameters, bool>(parameters, DefaultOptions.StandardHideCloseButton);

        if (!confirmed)
        {
            return;
        }

        var action = new DeleteAPIKeysActionRequest();
        Dispatcher.Dispatch(action);

        var success = await action.Result.Task;
        if (success)
        {
            SnackbarService.Add("Your API Keys have been deleted", DorvoVan.UI.Common.Enums.DisplayType.Success);
        }
    }

    /// <summary>
    /// Re-evaluated on every render and appended to the export row's class list, so the row stops
    /// looking clickable while an export is Loading.
    /// </summary>
    private string ExportTransactionsHistoryCursor => SettingsState.Value.ExportTransactionsLoadingValue switch
    {
        LoadingValue.Loading => "cursor-auto",
        _ => "cursor-pointer"
    };

    /// <summary>
    /// Sequence numbers are fixed literals, and the diff relies on each call site keeping the same
    /// number across renders. New frames should get new numbers rather than shifting existing ones.
    /// Each RenderFragment writes into its own builder, so numbers only need to be consistent
    /// within one fragment.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            title.AddContent(2, Routing.TitleForRoute("/individual/settings/data"))));
        builder.CloseComponent();

        // The pane body holds two Portlets that share the same header text. The second Portlet
        // adds the mt-6 class to space it from the first.
        builder.OpenComponent<SettingsPane>(4);
        builder.AddComponentParameter(5, "Header", "Data Tools");
        builder.AddAttribute(6, "Body", (RenderFragment)(pane =>
        {
            pane.OpenComponent<Portlet>(7);
            pane.AddComponentParameter(8, "HeaderText", "DATA ADMINISTRATION");
            pane.AddComponentParameter(9, "Divider", true);
            pane.AddAttribute(10, "Body", (RenderFragment)RenderExportSection);
            pane.CloseComponent();

            pane.OpenComponent<Portlet>(42);
            pane.AddComponentParameter(43, "HeaderText", "DATA ADMINISTRATION");
            pane.AddComponentParameter(44, "Divider", true);
            pane.AddComponentParameter(45, "Class", "mt-6");
            pane.AddAttribute(46, "Body", (RenderFragment)RenderDeleteSection);
            pane.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderExportSection(RenderTreeBuilder builder)
    {
        // Read once at the start so the overlay, spinner and chevron choice all agree within a
        // single render.
        var isExporting = SettingsState.Value.ExportTransactionsLoadingValue == LoadingValue.Loading;

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "m-6 border border-gray-200 rounded bg-white text-gray-950 hover:bg-gray-50 hover:text-primary-400 " + ExportTransactionsHistoryCursor);

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "flex flex-row justify-between items-center content-evenly p-4 relative");
        // The handler is attached to the whole inner row, so a click anywhere on it starts an
        // export, subject to the Loading guard in ExportTransactionHistory.
        builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportTransactionHistory));

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "flex flex-row items-center content-evenly py-1 space-x-4");
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "flex items-center justify-center rounded bg-danger-100 w-9 h-9");
        builder.OpenComponent<Icon>(20);
        builder.AddComponentParameter(21, "Type", IconType.FileExport);
        builder.AddComponentParameter(22, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(23, "Class", "text-danger-300 w-6 h-6");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(25, "<h3 class=\"text-lg\">Export Transactions History</h3>\n                            ");
        builder.AddMarkupContent(26, "<p class=\"text-md text-gray-800\">Download CSV file</p>");
        builder.CloseElement();

        // While exporting, a translucent overlay and a spinning icon take the place of the
        // chevron, so exactly one of the two branches renders at the end of the row.
        if (isExporting)
        {
            builder.OpenComponent<Overlay>(27);
            builder.AddComponentParameter(28, "Visible", true);
            builder.AddComponentParameter(29, "AnimationDuration", AnimationDuration.Fast);
            builder.AddComponentParameter(30, "BackgroundClass", "bg-white/30");
            builder.CloseComponent();

            builder.OpenComponent<Icon>(32);
            builder.AddComponentParameter(33, "Type", IconType.Spinner);
            builder.AddComponentParameter(34, "Size", (Size?)Size.Medium);
            builder.AddComponentParameter(35, "Spin", true);
            builder.AddComponentParameter(36, "Fill", Fill.Solid);
            builder.AddComponentParameter(37, "Class", "text-gray-700");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<Icon>(38);
            builder.AddComponentParameter(39, "Type", IconType.ChevronRight);
            builder.AddComponentParameter(40, "Size", (Size?)Size.Medium);
            builder.CloseComponent();
        }

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderDeleteSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "divide-y divide-gray-200");

        builder.OpenComponent<SettingsRow>(49);
        builder.AddComponentParameter(50, "Header", "Delete Transactions");
        builder.AddComponentParameter(51, "SubHeader", "Delete all imported transactions and all related data. Careful, this action cannot be undone.");
        builder.AddAttribute(52, "Body", (RenderFragment)(row =>
        {
            // The loader appears if a delete request is Loading or if any entry in
            // DeleteOperations has a null Value. For example, with no request in flight but one
            // entry whose Value is null, the row still shows the loader. The button renders only
            // when neither condition holds.
            var individual = IndividualState.Value;
            if (individual.DeleteOperationRequestInProgress == LoadingValue.Loading
                || individual.DeleteOperations.Any(o => o.Value == null))
            {
                row.OpenComponent<VerticalLoader>(53);
                row.CloseComponent();
                return;
            }

            RenderDeleteButton(row, ShowDeleteTransactionsModal);
        }));
        builder.CloseComponent();

        builder.OpenComponent<SettingsRow>(61);
        builder.AddComponentParameter(62, "Header", "Delete API Keys");
        builder.AddComponentParameter(63, "SubHeader", "Delete all API Keys and all related data. Careful, this action cannot be undone.");
        // The API keys row checks no loading state and always renders its button.
        builder.AddAttribute(64, "Body", (RenderFragment)(row => RenderDeleteButton(row, ShowDeleteApiKeysModal)));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// This helper is shared by both delete rows and writes into the row fragment's own builder,
    /// which is why its sequence numbers restart at 0. Passing this as the receiver makes the page
    /// re-render after the awaited handler finishes, so state changes appear without an explicit
    /// refresh call.
    /// </summary>
    private void RenderDeleteButton(RenderTreeBuilder builder, Func<Task> onClick)
    {
        builder.OpenComponent<Button>(0);
        builder.AddComponentParameter(1, "DisplayType", (DorvoVan.UI.Common.Enums.DisplayType?)DorvoVan.UI.Common.Enums.DisplayType.Info);
        builder.AddComponentParameter(2, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(5, "Delete")));
        builder.CloseComponent();
    }
}
