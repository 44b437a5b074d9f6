/*
 * Renders the action menu for one transaction row: an add icon opens a Menu whose items come from
 * the inherited TransactionActionEnabled flags, beside an optional note-count badge and a
 * classification popover. Clicks either call inherited action methods or dispatch Fluxor actions.
 * The jump-to-next-warning item chains three steps: a one-item transactions query, an optional
 * row-number lookup, and a scroll on the parent TransactionsList. Before opening the menu or the
 * classifier, the code asks IFixedService whether it fits above the wrapper element, so the
 * references captured in BuildRenderTree must exist before any handler runs. A local loading flag
 * and TransactionMetadataState together block repeated jumps and drive a spinner.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Enums;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Transactions;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Popover;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Fixed;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions.SetSelectedTransactionId;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTaxable;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionRowNumber;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.TransactionRowAsides;

public class TransactionMenuAside : TransactionActionsBase
{
    /// <summary>
    /// Fixed per-item height in pixels, used to estimate how tall the open menu will be; MenuHeight
    /// multiplies it by the number of enabled actions.
    /// </summary>
    private const int MenuItemHeight = 40;
    /// <summary>
    /// Assigned by the component reference capture in BuildRenderTree, so it is only usable from
    /// handlers that run after the first render.
    /// </summary>
    private Menu _menuRef = null!;
    /// <summary>
    /// Captured from the outer wrapper div; FixedService measures the available space relative to
    /// this element to decide whether the menu or the classifier popover can open above it.
    /// </summary>
    private ElementReference _wrapperRef;
    /// <summary>
    /// Starts below and to the right of the anchor; ShowTransactionClassifier switches it to TopEnd
    /// when the classifier height fits above.
    /// </summary>
    private Placement _popoverPlacement = Placement.BottomEnd;
    /// <summary>
    /// Passed to Menu as OpenAbove and also decides the top margin returned by
    /// MenuWrapperOffsetClass.
    /// </summary>
    private bool _menuOpenAbove;
    private const string WrapperClass = "ml-1.5 pointer-events-auto cursor-pointer relative float-right flex items-center text-gray-500 transition duration-200 hover:text-gray-950";
    /// <summary>
    /// True only while LoadNextWarning's query is pending, so a second click cannot start another
    /// lookup meanwhile.
    /// </summary>
    private bool _loadWarningTransactionIsLoading;

    [Inject]
    public required IFixedService FixedService { get; set; }

    [Inject]
    public required IState<TransactionMetadataState> TransactionMetadataState { get; set; }

    /// <summary>
    /// The list that hosts this row, used to find or scroll to the next warning row. When it is
    /// null, JumpToNextWarning stops after loading the id.
    /// </summary>
    [Parameter]
    public TransactionsList? TransactionsList { get; set; }

    /// <summary>
    /// Counts only the entries whose value is true. For example, five enabled actions give 5 × 40 =
    /// 200 pixels, the height passed to FitsPlacement.
    /// </summary>
    private int MenuHeight => TransactionActionEnabled.Count(o => o.Value) * MenuItemHeight;

    /// <summary>
    /// True while this component's warning query runs or while the store is loading a row number,
    /// so the spinner and the guards cover both phases of a jump.
    /// </summary>
    private bool NextWarningIsLoading => _loadWarningTransactionIsLoading || TransactionMetadataState.Value.TransactionRowNumberLoadingValue == LoadingValue.Loading;

    /// <summary>
    /// Toggles the menu after checking whether a menu of MenuHeight fits above the wrapper. Also
    /// used to close the menu after a jump or after a search finds nothing.
    /// </summary>
    private async Task ToggleMenuExpand()
    {
        // The placement check starts here and is awaited below; it relies on _wrapperRef, which is
        // captured during rendering.
        var loadingFittedPosition = FixedService.FitsPlacement(Placement.TopEnd, _wrapperRef, MenuHeight);

        if (await loadingFittedPosition)
        {
            // This is the only assignment to the flag, so once the menu has fit above, it keeps
            // opening above on later toggles of this component.
            _menuOpenAbove = true;
        }

        await _menuRef.ToggleExpand();
        // Re-renders so the new OpenAbove value and offset class reach the Menu's parameters.
        await InvokeAsync(StateHasChanged);

        // When no override value is known, requests the taxable flag so the change-taxability
        // entry can replace its skeleton once TransactionDetailsState holds a Loaded result for
        // this transaction.
        if (!TransactionTaxableOverriden.HasValue)
        {
            Dispatcher.Dispatch(new LoadTaxableRequestAction { Transaction = Transaction });
        }
    }

    /// <summary>
    /// Finds the single next transaction with a minimum negative balance warning, in the current
    /// sort direction. Returns 0 when the action is disabled, no filters exist, a load is already
    /// running, or the result is not exactly one row.
    /// </summary>
    private async Task<long> LoadNextWarning()
    {
        if (!TransactionActionEnabled[TransactionAction.JumpToNextWarning] ||
            TransactionWarningsState.Value.TransactionFilters == null || NextWarningIsLoading)
        {
            return 0;
        }

        // Set before dispatching so that NextWarningIsLoading becomes true for the spinner and for
        // repeated clicks.
        _loadWarningTransactionIsLoading = true;

        // Builds a one-item query: PageItemLimit 1, PageNumbers holding a single 0, and the
        // current query id. The with expression copies the state's filters and changes only the
        // dates and the warning type. In ascending order only StartDate is set, to the timestamp
        // plus 1 ms, so a row at 5000 ms searches from 5001. In descending order only EndDate is
        // set, to the timestamp minus 1 ms. Either way the current transaction's own millisecond
        // is excluded.
        var action = new LoadTransactionsActionRequest
        {
            ClientPaginationDetails = new ClientPaginationDetails
            {
                PageItemLimit = 1,
                PageNumbers = new int[1],
                QueryId = TransactionWarningsState.Value.ServerPaginationDetails?.QueryId
            },
            TransactionFilters = TransactionWarningsState.Value.TransactionFilters with
            {
                StartDate = TransactionWarningsState.Value.SortDirection != SortDirection.Ascending
                    ? null
                    : new FilterItemSingleValue<string>
                    {
                        FieldName = "StartDate",
                        Value = Transaction.Timestamp?.ToUnixTimeMilliseconds() + 1 + ""
                    },
                EndDate = TransactionWarningsState.Value.SortDirection == SortDirection.Ascending
                    ? null
                    : new FilterItemSingleValue<string>
                    {
                        FieldName = "EndDate",
                        Value = Transaction.Timestamp?.ToUnixTimeMilliseconds() - 1 + ""
                    },
                WarningTypes = new FilterItemMultiValue<WarningTypes>
                {
                    FieldName = nameof(TransactionWarningsState.Value.TransactionFilters.WarningTypes),
                    Values = [WarningTypes.MinNegativeBalances]
                }
            },
            SortDirection = TransactionWarningsState.Value.SortDirection,
            LoadGroupHeaders = false,
            LoadPortfolioData = false
        };

        Dispatcher.Dispatch(action);

        // Waits on the completion source carried by the action itself for the loaded transactions.
        var transactions = await action.Result.Task;

        // Cleared only after the result arrives, which re-enables the menu item and removes the
        // spinner.
        _loadWarningTransactionIsLoading = false;

        // 0 is the "nothing found" signal; two or more rows also count as none, so only a single
        // match yields an id.
        return transactions.Count is > 1 or 0 ? 0 : transactions.First().Id;
    }

    /// <summary>
    /// Moves to the next warning row. It uses the row already held by the list when present;
    /// otherwise it asks the store for the row number and scrolls there. The menu is closed at the
    /// end of each path that reaches a scroll attempt.
    /// </summary>
    private async Task JumpToNextWarning()
    {
        if (!TransactionActionEnabled[TransactionAction.JumpToNextWarning] || NextWarningIsLoading)
        {
            return;
        }

        // 0 means no next warning was found or the query was skipped.
        var transactionId = await LoadNextWarning();

        if (transactionId == 0)
        {
            // Closes the open menu before telling the user there is nothing further.
            await ToggleMenuExpand();
            SnackbarService.Add("There are no more missing cost basis warnings for this asset.", DisplayType.Info);
            return;
        }

        // Continues only if the id is in the state's set of minimum-negative-balance ids, no load
        // is in progress, and a list is available to scroll.
        if (!TransactionWarningsState.Value.MinNegativeBalanceIds.Contains(transactionId) || NextWarningIsLoading ||
            TransactionsList == null)
        {
            return;
        }

        // Checks first whether the list already holds the row, which avoids a server lookup.
        var rowPosition = TransactionsList.GetRowPosition(transactionId);

        if (rowPosition != null)
        {
            await TransactionsList.ScrollTo(rowPosition);
            await ToggleMenuExpand();
            return;
        }

        // Otherwise asks for the row's number under the same filters and sort direction as the
        // warnings view.
        var action = new LoadTransactionRowNumberActionRequest
        {
            TransactionId = transactionId,
            TransactionFilters = TransactionWarningsState.Value.TransactionFilters,
            SortDirection = TransactionWarningsState.Value.SortDirection
        };

        Dispatcher.Dispatch(action);

        // The awaited bool reports whether the row number could be loaded.
        if (!await action.Result.Task)
        {
            SnackbarService.Add("We couldn't find the next warning right now.", DisplayType.Error);
            return;
        }

        // Scrolls only when a row number was stored for this id and lies within the total item
        // count. If TotalItemCount is null, the comparison is false and no scroll happens. For
        // example, row 57 out of 120 items scrolls, but row 130 does not.
        if (TransactionMetadataState.Value.TransactionRowNumbers.TryGetValue(transactionId, out var row) &&
            row <= TransactionWarningsState.Value.ServerPaginationDetails?.TotalItemCount)
        {
            await TransactionsList.ScrollTo(row);
        }

        // The menu is closed even when no scroll happened.
        await ToggleMenuExpand();
    }

    /// <summary>
    /// Opens the notes drawer by selecting this transaction's id in the notes state; both the menu
    /// item and the note badge use it.
    /// </summary>
    private void OpenNotesDrawer()
    {
        Dispatcher.Dispatch(new SetSelectedTransactionIdAction { TransactionId = Transaction.Id });
    }

    /// <summary>
    /// Shows the classifier popover in place of the menu. It picks TopEnd when the classifier
    /// height fits above the wrapper, then toggles the menu closed and marks the popover visible.
    /// </summary>
    private async Task ShowTransactionClassifier()
    {
        if (await FixedService.FitsPlacement(Placement.TopEnd, _wrapperRef, TransactionClassifierHeight))
        {
            _popoverPlacement = Placement.TopEnd;
        }

        await _menuRef.ToggleExpand();
        // Bound to the Popover's Open parameter in BuildRenderTree; OpenChanged writes it back
        // when the popover closes itself.
        _transactionClassifierVisible = true;
    }

    /// <summary>
    /// Runs when the classifier reports a save, closing the popover.
    /// </summary>
    private void HideTransactionClassifier()
    {
        _transactionClassifierVisible = false;
    }

    /// <summary>
    /// Frozen transactions show only the warning text, so they get the narrower base width.
    /// </summary>
    private string MenuWidthClass => Transaction.IsFrozen ? "w-48 min-w-max" : "w-60 min-w-max";

    /// <summary>
    /// When the menu opens below, mt-6 pushes it beneath the expander icon; when it opens above, no
    /// offset is applied.
    /// </summary>
    private string? MenuWrapperOffsetClass => _menuOpenAbove ? null : "mt-6";

    /// <summary>
    /// Builds one item from the current taxable state: the label names the opposite state and the
    /// click applies it. For taxable true, the item reads "Mark as non-taxable" and calls
    /// ChangeTransactionTaxability(false).
    /// </summary>
    private RenderFragment FormatChangeTaxabilityMenuItem(bool taxable) => builder =>
    {
        builder.OpenComponent<MenuItem>(0);
        builder.AddAttribute(1, nameof(MenuItem.Class), FadeInAnimation[AnimationDuration._150]);
        builder.AddAttribute(2, nameof(MenuItem.Icon), IconType.Hmm);
        builder.AddAttribute(3, nameof(MenuItem.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeTransactionTaxability(!taxable)));
        builder.AddAttribute(4, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
        {
            child.AddMarkupContent(0, "\n                                                                                      Mark as ");
            child.AddContent(1, taxable ? "non-taxable" : "taxable");
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Builds the menu items. A transaction that is not frozen gets one item per enabled action, in
    /// the fixed order below. A frozen transaction gets no action items, only a non-clickable note
    /// explaining how to unfreeze it.
    /// </summary>
    private RenderFragment BuildMenuFragment(bool isFrozen) => builder =>
    {
        builder.AddContent(0, conditionalFillFragment =>
        {
            if (isFrozen == false)
            {
                if (TransactionActionEnabled[TransactionAction.ChangeClassification])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.ChangeClassification);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, ShowTransactionClassifier));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                        child.AddContent(0, "Change classification")));

                    conditionalFillFragment.CloseComponent();
                }

                if (TransactionActionEnabled[TransactionAction.Edit])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.Edit);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, EditTransaction));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                        child.AddContent(0, "Edit transaction")));

                    conditionalFillFragment.CloseComponent();
                }

                if (TransactionActionEnabled[TransactionAction.AddNote])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.Message);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, OpenNotesDrawer));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                        child.AddContent(0, "Add note")));

                    conditionalFillFragment.CloseComponent();
                }

                if (TransactionActionEnabled[TransactionAction.Split])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.Split);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, SplitTransaction));

                    // The split icon is drawn with its own 16 by 16 view box.
                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.IconViewBox), "0 0 16 16");

                    conditionalFillFragment.AddAttribute(4, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                        child.AddContent(0, "Split")));

                    conditionalFillFragment.CloseComponent();
                }

                if (TransactionActionEnabled[TransactionAction.CopyLink])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.Link);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, CopyTransactionLinkToClipboard));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                        child.AddContent(0, "Copy link")));

                    conditionalFillFragment.CloseComponent();
                }

                if (TransactionActionEnabled[TransactionAction.JumpToNextWarning])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.MinNegativeBalance);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, JumpToNextWarning));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.ChildContent), (RenderFragment)(innerChild =>
                    {
                        innerChild.AddMarkupContent(0, "<span>Jump to next warning</span>");

                        // Adds a spinning loading icon after the label while a jump is in
                        // progress, since the items are rebuilt on each render.
                        if (NextWarningIsLoading)
                        {
                            innerChild.OpenComponent<Icon>(0);
                            innerChild.AddAttribute(1, nameof(Icon.Type), IconType.Loading);
                            innerChild.AddAttribute(2, nameof(Icon.Size), Size.Small);
                            innerChild.AddAttribute(3, nameof(Icon.Spin), true);
                            innerChild.AddAttribute(4, nameof(Icon.Fill), Fill.None);
                            innerChild.AddAttribute(5, nameof(Icon.Class), "text-gray-700 ml-2");
                            innerChild.CloseComponent();
                        }
                    }));

                    conditionalFillFragment.CloseComponent();
                }

                // Handles three cases. A known override value is used directly. Otherwise a Loaded
                // entry in TransactionDetailsState supplies the flag. Otherwise a skeleton
                // placeholder shows until the load requested by ToggleMenuExpand completes.
                if (TransactionActionEnabled[TransactionAction.ChangeTaxability])
                {
                    if (TransactionTaxableOverriden.HasValue)
                    {
                        conditionalFillFragment.AddContent(1, FormatChangeTaxabilityMenuItem(TransactionTaxableOverriden.Value));
                    }
                    else if (TransactionDetailsState.Value.Taxable.TryGetValue(Transaction.Id, out var taxableLoad) &&
                             taxableLoad.LoadingValue == LoadingValue.Loaded)
                    {
                        conditionalFillFragment.AddContent(2, FormatChangeTaxabilityMenuItem(taxableLoad.Taxable));
                    }
                    else
                    {
                        conditionalFillFragment.OpenElement(0, "div");
                        conditionalFillFragment.AddAttribute(1, "class", "px-3.5 flex items-center");

                        conditionalFillFragment.OpenComponent<Skeleton>(0);
                        conditionalFillFragment.AddAttribute(1, nameof(Skeleton.SkeletonType), SkeletonType.Icon);
                        conditionalFillFragment.AddAttribute(2, nameof(Skeleton.Height), "h-5");
                        conditionalFillFragment.AddAttribute(3, nameof(Skeleton.Width), "w-6");
                        conditionalFillFragment.CloseComponent();

                        conditionalFillFragment.AddMarkupContent(4, "\n                            ");

                        conditionalFillFragment.OpenComponent<Skeleton>(0);
                        conditionalFillFragment.AddAttribute(1, nameof(Skeleton.SkeletonType), SkeletonType.Text);
                        conditionalFillFragment.AddAttribute(2, nameof(Skeleton.Height), "h-5");
                        conditionalFillFragment.AddAttribute(3, nameof(Skeleton.Class), "ml-1");
                        conditionalFillFragment.CloseComponent();

                        conditionalFillFragment.CloseElement();
                    }
                }

                // Ignore and Include both call ToggleTransactionIgnored; which of them appears
                // depends on the flags enabled in TransactionActionEnabled.
                if (TransactionActionEnabled[TransactionAction.Ignore])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.IgnoreTransaction);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, ToggleTransactionIgnored));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.DisplayType), DisplayType.None);

                    conditionalFillFragment.AddAttribute(4, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                        child.AddContent(0, "Ignore")));

                    conditionalFillFragment.CloseComponent();
                }

                if (TransactionActionEnabled[TransactionAction.Include])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon),
                        IconType.IncludeTransaction);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick),
                        EventCallback.Factory.Create<MouseEventArgs>(this, ToggleTransactionIgnored));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                        child.AddContent(0, "Include")));

                    conditionalFillFragment.CloseComponent();
                }

                if (TransactionActionEnabled[TransactionAction.Delete])
                {
                    conditionalFillFragment.OpenComponent<MenuItem>(0);

                    conditionalFillFragment.AddAttribute(1, nameof(MenuItem.Icon), IconType.Trashcan);

                    conditionalFillFragment.AddAttribute(2, nameof(MenuItem.OnClick), EventCallback.Factory.Create<MouseEventArgs>(this, DeleteTransaction));

                    conditionalFillFragment.AddAttribute(3, nameof(MenuItem.DisplayType), DisplayType.None);

                    conditionalFillFragment.AddAttribute(4, nameof(MenuItem.ChildContent), (RenderFragment)(child => child.AddContent(0, "Delete")));

                    conditionalFillFragment.CloseComponent();
                }
            }

            // Reads Transaction.IsFrozen directly rather than the isFrozen argument;
            // BuildRenderTree passes that same property, so the two agree.
            if (Transaction.IsFrozen)
            {
                conditionalFillFragment.OpenComponent<MenuItem>(0);
                conditionalFillFragment.AddAttribute(1, nameof(MenuItem.DisplayType), DisplayType.Warning);
                // Rendered as plain text: not clickable and without a hover background.
                conditionalFillFragment.AddAttribute(2, nameof(MenuItem.Clickable), false);
                conditionalFillFragment.AddAttribute(3, nameof(MenuItem.Class), "cursor-default w-64 text-wrap");
                conditionalFillFragment.AddAttribute(4, nameof(MenuItem.DisableBackground), true);

                conditionalFillFragment.AddAttribute(5, nameof(MenuItem.ChildContent), (RenderFragment)(child =>
                {
                    child.OpenElement(0, "span");
                    child.AddContent(1, FrozenTransactionText);
                    child.AddContent(2, " If you are sure you need to make changes, go to the ");

                    child.OpenComponent<TextLink>(3);
                    // Points to the tax settings page, where frozen transactions can be unfrozen.
                    child.AddAttribute(4, nameof(TextLink.Href), "/individual/settings/tax");
                    child.AddAttribute(5, nameof(TextLink.ChildContent), (RenderFragment)(inner => inner.AddContent(0, "tax settings page")));
                    child.CloseComponent();

                    child.AddContent(6, " to unfreeze them");
                    child.CloseElement();
                }));

                conditionalFillFragment.CloseComponent();
            }
        });
    };

    /// <summary>
    /// Renders the wrapper div, which holds the menu, an optional note-count badge and, when
    /// classification is enabled, the classifier popover.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClass);

        // Captures the wrapper element for the FixedService placement checks.
        __builder.AddElementReferenceCapture(2, __value => _wrapperRef = __value);

        __builder.OpenComponent<Menu>(3);
        __builder.AddComponentParameter(4, "Width", (object?)(MenuWidthClass));
        __builder.AddComponentParameter(5, "OpenAbove", (object?)(_menuOpenAbove));
        __builder.AddComponentParameter(6, "MenuWrapperOffsetClass", (object?)(MenuWrapperOffsetClass));
        // The expander is the add icon; its click goes through ToggleMenuExpand so the placement
        // check runs before the menu opens.
        __builder.AddAttribute(7, "Expander", (object?)(RenderFragment<bool>)((_) => builder2 =>
        {
            builder2.OpenElement(0, "div");
            builder2.AddAttribute(1, "class", WrapperClass);
            builder2.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleMenuExpand));
            // Stops the click from bubbling to enclosing elements.
            builder2.AddEventStopPropagationAttribute(3, "onclick", true);

            builder2.OpenComponent<Icon>(4);
            builder2.AddComponentParameter(5, "Type", (object?)(IconType.Add));
            builder2.AddComponentParameter(6, "Size", (object?)(Size.Large));
            builder2.CloseComponent();
            builder2.CloseElement();
        }));
        // The items are rebuilt on every render, so changes to the enabled actions, to the taxable
        // loading state or to NextWarningIsLoading show up in the open menu.
        __builder.AddAttribute(8, "Items", (object?)(RenderFragment)(builder2 => BuildMenuFragment(Transaction.IsFrozen)(builder2)));
        // Stores the Menu instance so handlers can call ToggleExpand on it.
        __builder.AddComponentReferenceCapture(9, __value => _menuRef = (Menu)__value);
        __builder.CloseComponent();

        // The badge appears only when notes are enabled and at least one note exists. Clicking it
        // opens the notes drawer without opening the menu.
        if (TransactionActionEnabled[TransactionAction.AddNote] && Transaction.NoteCount > 0)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "absolute left-7 bg-gray-900 rounded-3xl px-1.5 py-px flex items-center justify-center border-2 border-white text-white cursor-pointer");
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (Action)(() => OpenNotesDrawer())));
            __builder.AddEventStopPropagationAttribute(3, "onclick", true);

            __builder.OpenComponent<Icon>(4);
            __builder.AddComponentParameter(5, "Type", (object?)(IconType.Message));
            __builder.AddComponentParameter(6, "Size", (object?)(Size.Small));
            __builder.AddComponentParameter(7, "Class", (object?)("mr-px"));
            __builder.CloseComponent();

            __builder.AddMarkupContent(8, "\n            ");

            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "text-base font-regular");
            __builder.AddContent(11, Transaction.NoteCount);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // The popover is rendered only when classification is enabled, matching the menu item that
        // opens it.
        if (TransactionActionEnabled[TransactionAction.ChangeClassification])
        {
            __builder.OpenComponent<Popover>(0);
            __builder.AddComponentParameter(1, "Placement", (object?)(_popoverPlacement));
            __builder.AddComponentParameter(2, "Open", (object?)(_transactionClassifierVisible));
            // Keeps _transactionClassifierVisible in step when the popover closes itself.
            __builder.AddComponentParameter(3, "OpenChanged", (object?)(EventCallback.Factory.Create<bool>(this, __value => _transactionClassifierVisible = __value)));
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<Individual.Common.Transactions.Components.TransactionClassifier.TransactionClassifier>(0);
                __builder2.AddComponentParameter(1, "IsClassificationEnabled", true);
                // A save closes the popover through HideTransactionClassifier.
                __builder2.AddComponentParameter(2, "OnClassificationSave", EventCallback.Factory.Create<bool>(this, HideTransactionClassifier));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }

        __builder.CloseElement();
    }
}
