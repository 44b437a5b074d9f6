/*
 * Renders the action bar for bulk operations on the selected transactions. It shows a selection
 * count with a clear checkbox, a "Mark as" classification menu, Ignore and Include buttons, a
 * Merge menu and a Delete button that asks for confirmation first. What it offers is derived from
 * the Fluxor classify, transaction-details, warnings and filter-data states, read fresh on every
 * render. Each operation dispatches a request action, awaits that action's Result task, and then
 * shows the returned message in a snackbar if the operation succeeded. While a save, ignore, merge
 * or delete is loading, the bar replaces its controls with a status row and a spinner.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Modals.ConfirmationModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.ActionBar;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Actions.DeleteTransactions;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.ClearAllSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Classify.Services.Abstractions;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.BulkUpdateTransactionIgnored;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.MergeTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Models;
using Fluxor;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.BulkTransactionActionsActionBar;

/// <summary>
/// Rendered through a hand-written BuildRenderTree rather than markup. The Parameters object
/// supplies the active filters, the sort direction and the total item count used in select-all
/// mode.
/// </summary>
public class BulkTransactionActionsActionBar : StatefulComponent, IActionBarFragment<Parameters>
{
    #region Declarations

    [Inject]
    public required IState<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IState<ClassifyState> ClassifyState { get; set; }

    [Inject]
    public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

    [Inject]
    public required IClassifyModeProvider ClassifyModeProvider { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService {get; set; }

    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required IState<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Inject]
    public required IState<TransactionsFilterDataState> TransactionsFilterDataState { get; set; }

    [Parameter]
    public Guid Id { get; set; }

    /// <summary>
    /// Nullable. Every read goes through null-conditionals and falls back to a default, so the bar
    /// still renders when no parameters are supplied.
    /// </summary>
    [Parameter]
    public Parameters? Parameters { get; set; }

    /// <summary>
    /// Captured by the render tree's reference captures. The custom expander elements use them to
    /// open and close their menus by hand.
    /// </summary>
    private Menu? _menuMergeRef;
    private Menu? _menuRef;

    #endregion

    #region Properties

    /// <summary>
    /// Yields an empty set when any link in the chain is null, so callers can test Count and
    /// Contains without null checks.
    /// </summary>
    private IImmutableSet<Classification> FilterClassifications => Parameters?
        .TransactionFilters?
        .Classifications?
        .Values
        ?? ImmutableHashSet<Classification>.Empty;

    /// <summary>
    /// Feeds the "Mark as" menu. Returning an empty sequence hides that menu, which happens
    /// whenever a manual position is part of the selection. In select-all mode the options come
    /// from the filter's classifications; otherwise they come from the loaded transactions.
    /// </summary>
    private IEnumerable<Classification> Options
    {
        get
        {
            if (!ManualPositionSelected)
            {
                return ClassifyState.Value.SelectAllToggled
                    ? ClassifyModeProvider.BulkClassificationOptionsByFilter(FilterClassifications)
                    : ClassifyModeProvider.BulkClassificationOptionsByTransaction(TransactionDetailsState.Value
                        .TransactionsById);
            }

            return Array.Empty<Classification>();
        }
    }

    /// <summary>
    /// Only transactions present in TransactionsById count, so a selected id that is not loaded
    /// adds nothing. Recomputed on every access.
    /// </summary>
    private HashSet<Classification> SelectedTransactionClassifications => TransactionDetailsState.Value
        .TransactionsById
        .Where(o => ClassifyState.Value.SelectedTransactionIds.Contains(o.Key))
        .Select(o => o.Value.Classification)
        .ToHashSet();

    /// <summary>
    /// Parses as (!Any(...)) &amp;&amp; !SelectedContains(...). For example, if one loaded
    /// manual-position transaction is not excluded, the first operand is false and so is the
    /// result. It is true only when every loaded manual position is excluded and none is among the
    /// explicit selection.
    /// </summary>
    private bool ManualPositionsExcluded => !TransactionDetailsState.Value
        .TransactionsById.Any(o => o.Value.Classification == Classifications.ManualPosition
                                   && !ClassifyState.Value.ExcludedTransactionIds.Contains(o.Key))
                                   && !SelectedTransactionClassifications.Contains(Classifications.ManualPosition);

    /// <summary>
    /// In select-all mode, the filter's classifications decide when the filter has any; otherwise
    /// all classifications known to the filter data decide. Either way a manual position counts
    /// only while ManualPositionsExcluded is false. Outside select-all mode, the explicitly
    /// selected transactions decide.
    /// </summary>
    private bool ManualPositionSelected => ClassifyState.Value.SelectAllToggled ?
        FilterClassifications.Count > 0 ?
             FilterClassifications.Contains(Classifications.ManualPosition) && !ManualPositionsExcluded : 
             TransactionsFilterDataState.Value.Classifications.Contains(Classifications.ManualPosition) && !ManualPositionsExcluded
        : 
        SelectedTransactionClassifications.Contains(Classifications.ManualPosition);

    /// <summary>
    /// Set before a save is dispatched so the loading row can show "Marking as" followed by the
    /// chosen name.
    /// </summary>
    private Classification? SelectedClassification { get; set; }

    /// <summary>
    /// In select-all mode the count is the total minus the exclusions, e.g. 250 − 3 = 247. The ??
    /// applies to the whole subtraction, so a null Parameters gives 0. Otherwise it is the number
    /// of explicitly selected ids.
    /// </summary>
    private int SelectedTransactionCount => ClassifyState.Value.SelectAllToggled ? Parameters?.TotalItemCount -
                                              ClassifyState.Value.ExcludedTransactionIds.Count ?? 0
        : ClassifyState.Value.SelectedTransactionIds.Count;

    /// <summary>
    /// Select-all mode always shows the button; otherwise the provider judges the loaded
    /// transactions.
    /// </summary>
    private bool ShowIgnoreOption => ClassifyState.Value.SelectAllToggled
                                     || ClassifyModeProvider.CanIgnoreSelectedTransactions(TransactionDetailsState.Value
                                         .TransactionsById);

    private bool ShowIncludeOption => ClassifyState.Value.SelectAllToggled
                                      || ClassifyModeProvider.CanIncludeSelectedTransactions(
                                          TransactionDetailsState.Value.TransactionsById);

    /// <summary>
    /// Recomputed on each access. MergeMenuDisabled, the CSS helpers and the items loop each call
    /// the provider again.
    /// </summary>
    private ISet<Classification> MergeClassifications =>
        ClassifyModeProvider.GetMergeTransactionsClassifications(TransactionDetailsState.Value.TransactionsById);

    private bool MergeMenuDisabled => MergeClassifications.Count == 0;

    /// <summary>
    /// False when no NotIgnored filter is set. It is sent along with ignore/include requests as
    /// IgnoredFilterStatus.
    /// </summary>
    private bool ActiveNotIgnoredFilter => Parameters?.TransactionFilters?.NotIgnored?.Value ?? false;

    #endregion

    #region Methods

    /// <summary>
    /// Wired to the always-checked checkbox, so unticking it drops the whole selection.
    /// </summary>
    private void HandleClearAllClick() => Dispatcher.Dispatch(new ClearAllSelectedTransactionsAction());

    /// <summary>
    /// The id list is copied before the modal is awaited, so the request carries the ids that were
    /// selected at click time. The excluded ids are sent as well, for select-all deletes.
    /// </summary>
    private async Task HandleDeleteClick()
    {
        var selectedTransactions = ClassifyState.Value.SelectedTransactionIds.ToList();

        // The extra warning sentence is added only when at least one selected id appears in the
        // minimum-negative-balance warnings.
        var containsMinNegativeBalance = TransactionWarningsState.Value.MinNegativeBalanceIds.Any(x => selectedTransactions
            .Contains(x));

        var ignoreWarningText = containsMinNegativeBalance
            ? " Deleting this transaction will not resolve the Missing Cost Basis warning."
            : "";

        var text =
            $"This action cannot be reversed." +
            $"{ignoreWarningText}" +
            $" If you wish to retain the ability" +
            $" to include a transaction in your tax report, we recommend ignoring it instead.";

        // The title uses the computed count, e.g. "Delete 247 Transactions" in select-all mode.
        var parameters = new ConfirmationParameters($"Delete {SelectedTransactionCount} Transactions",
            text, "Delete", BodyClass: "!text-left");

        var openAsyncOptions = new ModalOptions
        {
            Width = "w-full sm:w-112",
            HideCloseButton = true,
        };

        // The modal resolves to a bool. Nothing is dispatched unless the user confirms.
        if (await ModalService.Show<ConfirmationModal, ConfirmationParameters, bool>(parameters, openAsyncOptions))
        {
            // When no sort direction is given, the delete falls back to Descending, while save and
            // ignore fall back to Ascending.
            Dispatcher.Dispatch(new DeleteTransactionsRequestAction(selectedTransactions, false,
                Parameters?.TransactionFilters,
                Parameters?.SortDirection ?? SortDirection.Descending,
                ClassifyState.Value.ExcludedTransactionIds.ToList()));
        }
    }

    /// <summary>
    /// The success message is built from the count before dispatching, so it reflects the selection
    /// as it was when the option was clicked.
    /// </summary>
    private async Task HandleClassificationChange(Classification selectedClassification)
    {
        SelectedClassification = selectedClassification;
        var successMessage = GetSuccessMessage(SelectedTransactionCount);

        var action = new SaveSelectedTransactionActionRequest
        {
            Classification = selectedClassification,
            SortDirection = Parameters?.SortDirection ?? SortDirection.Ascending,
            TransactionFilters = Parameters?.TransactionFilters
        };
        Dispatcher.Dispatch(action);

        // Waits until the dispatched action's Result task completes, then passes the result and
        // the prepared message on.
        var result = await action.Result.Task;
        HandleResponse(new ActionResult(result, successMessage));
    }

    /// <summary>
    /// Sends only the explicitly selected ids and the chosen target classification; filters and
    /// exclusions are not passed.
    /// </summary>
    private async Task HandleBulkMergeClick(Classification classification)
    {
        var action = new MergeTransactionsActionRequest
        {
            TransactionIds = ClassifyState.Value.SelectedTransactionIds,
            Classification = classification
        };
        Dispatcher.Dispatch(action);

        var actionResult = await action.Result.Task;

        HandleResponse(actionResult);
    }

    /// <summary>
    /// Shared by the Ignore (true) and Include (false) buttons. It sends the filters and sort so
    /// select-all requests can be resolved against them.
    /// </summary>
    private async Task InvokeUpdateIgnoredAction(bool ignored)
    {
        var action = new BulkUpdateTransactionIgnoredActionRequest
        {
            Ignored = ignored,
            SortDirection = Parameters?.SortDirection ?? SortDirection.Ascending,
            TransactionFilters = Parameters?.TransactionFilters,
            IgnoredFilterStatus = ActiveNotIgnoredFilter
        };
        Dispatcher.Dispatch(action);

        var actionResult = await action.Result.Task;
        HandleResponse(actionResult);
    }

    /// <summary>
    /// Failures and empty messages produce no snackbar here; only a successful result with text is
    /// shown, as an Info toast.
    /// </summary>
    private void HandleResponse(ActionResult actionResult)
    {
        if (!actionResult.IsSuccess || string.IsNullOrEmpty(actionResult.Message))
        {
            return;
        }

        SnackbarService.Add(actionResult.Message, DisplayType.Info);
    }

    /// <summary>
    /// 1 gives "One transaction has been classified"; 5 gives "5 transactions have been
    /// classified".
    /// </summary>
    private static string GetSuccessMessage(int selectedTransactionCount)
    {
        return selectedTransactionCount == 1
            ? "One transaction has been classified"
            : $"{selectedTransactionCount} transactions have been classified";
    }

    /// <summary>
    /// Returning early keeps a disabled merge menu from ever opening. The menu reference comes from
    /// the reference capture in BuildRenderTree.
    /// </summary>
    private async Task ToggleMergeMenu()
    {
        if (MergeMenuDisabled)
        {
            return;
        }

        await _menuMergeRef?.ToggleExpand()!;
    }

    /// <summary>
    /// Combines the base layout classes with colour and cursor classes that switch on
    /// MergeMenuDisabled.
    /// </summary>
    private string MergeMenuClasses =>
        $"flex flex-row items-center justify-center text-base font-semibold rounded-brand-sm py-0.8 px-2.5" +
        $" {MergeMenuColorClasses}" +
        $" {MergeMenuActiveClasses}";

    private string MergeMenuActiveClasses =>
        MergeMenuDisabled ? "cursor-not-allowed" : "cursor-pointer";

    private string MergeMenuColorClasses =>
        MergeMenuDisabled ? "text-gray-500" : "text-primary-400 hover:text-primary-50";

    #endregion

    #region Rendering

    /// <summary>
    /// The bar renders nothing until BulkTransactionActionsActionBarId has a value. The checkbox
    /// and count always come next. The loading checks follow in priority order (save, ignore,
    /// merge, delete), and the first match renders its status row and returns. Only when nothing is
    /// loading does it render the classify menu, Ignore, Include, the Merge menu, a divider and the
    /// delete buttons.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!ClassifyState.Value.BulkTransactionActionsActionBarId.HasValue)
        {
            return;
        }

        // The checkbox is always shown checked, and ValueExpression points at this local. Any
        // change event clears the selection rather than toggling a stored value.
        var clearAll = true;
        builder.OpenComponent<Checkbox>(0);
        builder.AddComponentParameter(1, "WrapperClass", "mr-2");
        builder.AddComponentParameter(2, "Value", clearAll);
        builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<bool>(this, HandleClearAllClick));
        builder.AddComponentParameter(4, "ValueExpression", (Expression<Func<bool>>)(() => clearAll));
        builder.CloseComponent();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "mr-4 text-base whitespace-nowrap");
        builder.AddContent(7, SelectedTransactionCount);
        builder.AddContent(8, " Selected");
        builder.CloseElement();

        // One spinner fragment is reused by every loading row.
        RenderFragment spinner = spinnerBuilder =>
        {
            spinnerBuilder.OpenComponent<Icon>(9);
            spinnerBuilder.AddComponentParameter(10, "Type", IconType.Spinner);
            spinnerBuilder.AddComponentParameter(11, "Size", (Size?)Size.Medium);
            spinnerBuilder.AddComponentParameter(12, "Spin", true);
            spinnerBuilder.AddComponentParameter(13, "Fill", Fill.Solid);
            spinnerBuilder.AddComponentParameter(14, "Class", "text-gray-700 ml-2");
            spinnerBuilder.CloseComponent();
        };

        // Shows the name stored in SelectedClassification; the text is blank if no classification
        // has been chosen yet.
        if (ClassifyState.Value.SaveClassificationRequestLoadingValue == LoadingValue.Loading)
        {
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "flex items-center justify-center whitespace-nowrap");
            builder.OpenElement(17, "div");
            builder.AddContent(18, "Marking as ");
            builder.AddContent(19, SelectedClassification?.Name);
            builder.CloseElement();
            builder.AddContent(21, spinner);
            builder.CloseElement();
            return;
        }

        if (ClassifyState.Value.BulkUpdateTransactionIgnoredLoadingValue == LoadingValue.Loading)
        {
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "flex items-center justify-center whitespace-nowrap");
            builder.AddMarkupContent(24, "<div>Ignoring transactions</div>");
            builder.AddContent(25, spinner);
            builder.CloseElement();
            return;
        }

        if (ClassifyState.Value.MergeTransactionsLoadingValue == LoadingValue.Loading)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "flex items-center justify-center whitespace-nowrap");
            builder.AddMarkupContent(28, "<div>Merging transactions</div>");
            builder.AddContent(29, spinner);
            builder.CloseElement();
            return;
        }

        // Deletion counts as in progress while the request is loading, or while any entry in
        // DeleteOperations still holds a non-null value.
        if (IndividualState.Value.DeleteOperationRequestInProgress == LoadingValue.Loading
            || IndividualState.Value.DeleteOperations.Any(x => x.Value != null))
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "flex justify-center items-center whitespace-nowrap");
            builder.AddMarkupContent(32, "<div>Deleting transactions</div>");
            builder.AddContent(33, spinner);
            builder.CloseElement();
            return;
        }

        // Options is evaluated here and again in the items loop, and each evaluation queries the
        // provider.
        if (Options.Any())
        {
            builder.OpenComponent<Menu>(34);
            builder.AddComponentParameter(35, "Class", "mr-2");
            builder.AddComponentParameter(36, "Height", "max-h-96 overflow-y-auto");
            builder.AddComponentParameter(37, "Width", "w-max");
            builder.AddComponentParameter(38, "OpenAbove", true);
            builder.AddComponentParameter(39, "MenuWrapperOffsetClass", "mb-4");
            builder.AddComponentParameter(40, "Origin", (Origin?)Origin.TopRight);
            // Menu passes its expanded flag into this expander. Stopping propagation keeps the
            // click from reaching ancestor onclick handlers; the menu is toggled through the
            // captured reference.
            builder.AddAttribute(41, "Expander", (RenderFragment<bool>)(expanded => expanderBuilder =>
            {
                expanderBuilder.OpenElement(42, "div");
                expanderBuilder.AddAttribute(43, "class",
                    "flex items-center flex-row justify-center text-base font-semibold rounded-brand-sm py-0.8 px-2.5 bg-gray-100 hover:bg-gray-200 cursor-pointer whitespace-nowrap");
                expanderBuilder.AddAttribute(44, "onclick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => _menuRef!.ToggleExpand()));
                expanderBuilder.AddEventStopPropagationAttribute(45, "onclick", true);
                expanderBuilder.AddContent(46, "Mark as");
                expanderBuilder.OpenElement(47, "div");
                expanderBuilder.AddAttribute(48, "class", "pl-2");
                expanderBuilder.OpenComponent<Icon>(49);
                // Because the menu opens above the button, the chevron points down while it is
                // open.
                expanderBuilder.AddComponentParameter(50, "Type", expanded ? IconType.ChevronDown : IconType.ChevronUp);
                expanderBuilder.AddComponentParameter(51, "Size", (Size?)Size.Small);
                expanderBuilder.CloseComponent();
                expanderBuilder.CloseElement();
                expanderBuilder.CloseElement();
            }));
            builder.AddAttribute(52, "Items", (RenderFragment)(itemsBuilder =>
            {
                // In C#, a foreach variable is fresh on each iteration, so each item's lambda
                // saves its own classification.
                foreach (var option in Options)
                {
                    itemsBuilder.OpenComponent<MenuItem>(53);
                    itemsBuilder.AddComponentParameter(54, "OnClick",
                        EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleClassificationChange(option)));
                    itemsBuilder.AddAttribute(55, "ChildContent",
                        (RenderFragment)(contentBuilder => contentBuilder.AddContent(56, option.Name)));
                    itemsBuilder.CloseComponent();
                }
            }));
            // Stores the rendered Menu instance so the expander's click handler can call
            // ToggleExpand on it.
            builder.AddComponentReferenceCapture(57, value => _menuRef = (Menu)value);
            builder.CloseComponent();
            builder.AddMarkupContent(58, "<div class=\"h-6 w-px bg-neutral-200 ml-2\"></div>");
        }

        // Hidden below the md breakpoint through its CSS class, like the Include button.
        if (ShowIgnoreOption)
        {
            builder.OpenComponent<Button>(59);
            builder.AddComponentParameter(60, "PrefixIcon", (IconType?)IconType.EyeSlash);
            builder.AddComponentParameter(61, "Class", "ml-2 hidden md:flex");
            builder.AddComponentParameter(62, "DisplayType", (DisplayType?)DisplayType.Tertiary);
            builder.AddComponentParameter(63, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(64, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => InvokeUpdateIgnoredAction(true)));
            builder.AddAttribute(65, "ChildContent",
                (RenderFragment)(contentBuilder => contentBuilder.AddContent(66, "Ignore")));
            builder.CloseComponent();
        }

        if (ShowIncludeOption)
        {
            builder.OpenComponent<Button>(67);
            builder.AddComponentParameter(68, "PrefixIcon", (IconType?)IconType.Eye);
            builder.AddComponentParameter(69, "Class", "ml-2 hidden md:flex");
            builder.AddComponentParameter(70, "DisplayType", (DisplayType?)DisplayType.Tertiary);
            builder.AddComponentParameter(71, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(72, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => InvokeUpdateIgnoredAction(false)));
            builder.AddAttribute(73, "ChildContent",
                (RenderFragment)(contentBuilder => contentBuilder.AddContent(74, "Include")));
            builder.CloseComponent();
        }

        // The Merge menu is always rendered. When no merge classifications exist, it is shown
        // disabled with a tooltip instead of being hidden.
        builder.OpenComponent<Menu>(75);
        builder.AddComponentParameter(76, "OpenAbove", true);
        builder.AddComponentParameter(77, "Width", "w-max");
        builder.AddComponentParameter(78, "MenuWrapperOffsetClass", "mb-4");
        builder.AddComponentParameter(79, "Origin", (Origin?)Origin.TopRight);
        builder.AddAttribute(80, "Expander", (RenderFragment<bool>)(expanded => expanderBuilder =>
        {
            // Built once and placed either inside the tooltip or directly, so both paths render
            // the same button.
            RenderFragment mergeButton = buttonBuilder =>
            {
                buttonBuilder.OpenElement(81, "div");
                buttonBuilder.AddAttribute(82, "class", MergeMenuClasses);
                // Clicks go through ToggleMergeMenu, which ignores them while the menu is
                // disabled.
                buttonBuilder.AddAttribute(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleMergeMenu));
                buttonBuilder.AddEventStopPropagationAttribute(84, "onclick", true);
                buttonBuilder.OpenComponent<Icon>(85);
                buttonBuilder.AddComponentParameter(86, "Type", IconType.Merge);
                buttonBuilder.AddComponentParameter(87, "Size", (Size?)Size.ExtraLarge);
                buttonBuilder.AddComponentParameter(88, "Class", MergeMenuColorClasses + " pr-2");
                buttonBuilder.CloseComponent();
                buttonBuilder.AddContent(89, "Merge");
                buttonBuilder.OpenElement(90, "div");
                buttonBuilder.AddAttribute(91, "class", "flex items-center pl-2");
                buttonBuilder.OpenComponent<Icon>(92);
                // Here the chevron points up while the menu is open, the reverse of the "Mark as"
                // menu.
                buttonBuilder.AddComponentParameter(93, "Type", expanded ? IconType.ChevronUp : IconType.ChevronDown);
                buttonBuilder.AddComponentParameter(94, "Size", (Size?)Size.Small);
                buttonBuilder.AddComponentParameter(95, "Class", MergeMenuColorClasses);
                buttonBuilder.CloseComponent();
                buttonBuilder.CloseElement();
                buttonBuilder.CloseElement();
            };

            // The tooltip explains why the button does nothing. Returning early avoids adding the
            // button a second time.
            if (MergeMenuDisabled)
            {
                expanderBuilder.OpenComponent<Tooltip>(96);
                expanderBuilder.AddComponentParameter(97, "Placement", (Placement?)Placement.Top);
                expanderBuilder.AddComponentParameter(98, "Content", "The selected transactions cannot be merged");
                expanderBuilder.AddAttribute(99, "ChildContent",
                    (RenderFragment)(tooltipBuilder => tooltipBuilder.AddContent(100, mergeButton)));
                expanderBuilder.CloseComponent();
                return;
            }

            expanderBuilder.AddContent(101, mergeButton);
        }));
        builder.AddAttribute(102, "Items", (RenderFragment)(itemsBuilder =>
        {
            // An empty set renders no items, which matches the disabled state.
            foreach (var classification in MergeClassifications)
            {
                itemsBuilder.OpenComponent<MenuItem>(103);
                itemsBuilder.AddComponentParameter(104, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleBulkMergeClick(classification)));
                itemsBuilder.AddAttribute(105, "ChildContent",
                    (RenderFragment)(contentBuilder => contentBuilder.AddContent(106, classification.Name)));
                itemsBuilder.CloseComponent();
            }
        }));
        // Stores the merge Menu instance that ToggleMergeMenu toggles.
        builder.AddComponentReferenceCapture(107, value => _menuMergeRef = (Menu)value);
        builder.CloseComponent();

        builder.AddMarkupContent(108, "<div class=\"h-6 w-px bg-neutral-200\"></div>");

        // Two delete controls share HandleDeleteClick: this icon-only button shows below md, and
        // the labelled button below shows from md up.
        builder.OpenComponent<IconButton>(109);
        builder.AddComponentParameter(110, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(111, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(112, "Icon", IconType.Trash);
        builder.AddComponentParameter(113, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleDeleteClick));
        builder.AddComponentParameter(114, "Class", "block md:hidden ml-2");
        builder.CloseComponent();

        builder.OpenComponent<Button>(116);
        builder.AddComponentParameter(117, "DisplayType", (DisplayType?)DisplayType.Danger);
        builder.AddComponentParameter(118, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(119, "PrefixIcon", (IconType?)IconType.Trash);
        builder.AddComponentParameter(120, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleDeleteClick));
        builder.AddComponentParameter(121, "Class", "hidden md:block");
        builder.AddAttribute(122, "ChildContent",
            (RenderFragment)(contentBuilder => contentBuilder.AddContent(123, "Delete")));
        builder.CloseComponent();
    }

    #endregion
}
