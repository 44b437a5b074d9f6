/*
 * Renders the transaction review page, where a tab chooses between all transactions and the
 * warning views, and the warning banners are driven by several Fluxor states that the page reads
 * only through their Value. User actions become dispatched actions (selection, collapsing cards,
 * filtered reloads) or modal and snackbar calls. At startup the Tab query value sets the initial
 * tab, and the window width decides whether the filters drawer starts open. The first render
 * dispatches a load of transaction type counts, which feeds the uncategorized warning, and
 * disposal clears selection and expanded cards.
 */
using System.Collections.Immutable;
using DorvoVan.Common.Enums;
using DorvoVan.TransactionModel;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionsControls;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.Notes;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.BulkMissingHistoricalPrice;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.TransactionsWarningModal;
using DorvoVan.UI.Blazor.Components.Common;
using DorvoVan.UI.Blazor.Components.Common.Alert;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Tabs;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Blazor.Components.Services.Window;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Classify.Actions;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.ClearAllSelectedTransactions;
using DorvoVan.UI.State.Features.Individual.Classify.Actions.SetGlobalSelection;
using DorvoVan.UI.State.Features.Individual.Classify.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions;
using DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Review.Enums;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.HideMCBTroubleshootPopup;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionTypeCounts;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Pages;

[Layout(typeof(IndividualLayout))]
public partial class Transactions : StatefulComponent
{
    [Inject] public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }
    [Inject] public required IState<ClassifyState> ClassifyState { get; set; }
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }
    [Inject] public required IStateLoader<ReviewState> ReviewState { get; set; }
    [Inject] public required IStateLoader<ReviewWarningsState> ReviewWarningsState { get; set; }
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IState<TransactionMetadataState> TransactionMetadataState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IRouting Routing { get; set; }
    [Inject] public required IAppConfig AppConfig { get; set; }
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required ISnackbarService SnackbarService { get; set; }
    [Inject] public required IWindowService WindowService { get; set; }

    [Parameter]
    [SupplyParameterFromQuery]
    public string? Tab { get; set; }

    /// <summary>
    /// long.MinValue is the value whenever the query string carries no id; SetTransactionId
    /// overwrites it later from the page.
    /// </summary>
    [Parameter]
    [SupplyParameterFromQuery]
    public long TransactionId { get; set; } = long.MinValue;

    [Parameter]
    [SupplyParameterFromQuery]
    public bool LoadNotes { get; set; }

    /// <summary>
    /// nameof makes each constant's value equal to its own identifier, so ActiveTab holds the text
    /// "ActiveTab".
    /// </summary>
    public const string WarningIconsEnabled = nameof(WarningIconsEnabled);
    public const string ActiveTab = nameof(ActiveTab);
    /// <summary>
    /// _activeTab and _activeTabIndex are always set together; the index is cast straight to
    /// ReviewTab, so the tab order must match the enum's numeric values.
    /// </summary>
    private ReviewTab _activeTab;
    private int _activeTabIndex;
    private WindowMeasurements? _windowMeasurements;
    private bool _initialWarningsLoaded;

    /// <summary>
    /// True only when all three warnings are present at once; this switches the warnings area to a
    /// three-column grid and is the only case in which OpenWarningModal opens anything.
    /// </summary>
    private bool AllWarningsVisible => MissingCostBasis && MissingHistoricalPrice && UncategorizedTransactions;
    private bool MissingHistoricalPrice => TransactionWarningsState.Value.MissingHistoricalPriceIds.Any();
    private bool MissingCostBasis => TransactionWarningsState.Value.MinNegativeBalanceIds.Any();
    private bool UncategorizedTransactions => TransactionMetadataState.Value.TransactionTypeCounts.Uncategorized > 0;
    /// <summary>
    /// The troubleshooting popup needs both a non-empty set of negative-balance ids and the state's
    /// popup flag; hiding it only clears the flag.
    /// </summary>
    private bool ShowMissingCostBasisPopup => MissingCostBasis && TransactionWarningsState.Value.ShowMissingBasisTroubleshootingPopup;

    /// <summary>
    /// Formats zero as currency with no decimals in the individual's culture, for example "$0"
    /// under en-US.
    /// </summary>
    private string ZeroDollars => 0.ToString("C0", IndividualState.Value.CultureInfo);
    /// <summary>
    /// Falls back to 0 before any server pagination details exist; N0 adds group separators, so
    /// 12345 shows as "12,345" in en-US.
    /// </summary>
    private string FormattedAllTransactionCount => (ReviewState.Value.ServerPaginationDetails?.TotalItemCount ?? 0).ToString("N0", IndividualState.Value.CultureInfo);
    private string FormattedWarningsTransactionCount => TransactionWarningsState.Value.DistinctIds.Count.ToString("N0", IndividualState.Value.CultureInfo);

    private VirtualScrollDisplayMode _transactionDisplayMode;
    private DomMeasurements _domMeasurements = new();
    private bool _filtersDrawerOpen = true;
    private readonly FormModel _formModel = new();
    /// <summary>
    /// The button shows when the popup flag is off and the list is scrolled past half its box
    /// height, or when the width size is below 768 regardless of scroll. Example: box height 800
    /// and ScrollTop 401 gives 802 &gt; 800, so it shows. Null window measurements make the width
    /// comparison false.
    /// </summary>
    private bool ShowFloatingScrollToTopButton => !(TransactionWarningsState.Value.ShowMissingBasisTroubleshootingPopup || _domMeasurements.ScrollTop * 2 <= _domMeasurements.ScrollBoxHeight) || (int?)_windowMeasurements?.WidthSize < 768;
    /// <summary>
    /// Any tab other than AllTransactions reads the review-warnings state, so list markup bound to
    /// this property follows the tab without its own branching.
    /// </summary>
    protected ITransactionState TransactionState => _activeTab != ReviewTab.AllTransactions ? ReviewWarningsState.Value : ReviewState.Value;

    private const string DrawerWidth = "w-full sm:w-10/12 md:w-6/12 lg:w-4/12 xl:w-3/12";
    private const string TabTitleCheckboxClasses = "mr-2.5";

    /// <summary>
    /// The width suffix comes from ContentWrapperWidth, so toggling the filters drawer changes
    /// these classes on the next render.
    /// </summary>
    private string ContentWrapperClasses => "flex h-full flex-col space-y-4 py-6 px-4 md:px-6 lg:py-8 lg:px-8 overflow-y-auto overflow-x-hidden duration-500 " + ContentWrapperWidth;
    private static string WarningClass => Attributes.FadeInAnimation[AnimationDuration.Duration300] + " !cursor-pointer";
    private string WarningsWrapperClass => AllWarningsVisible ? "grid grid-cols-1 sm:grid-cols-3 gap-4" : "flex flex-col space-y-4";
    private string ContentWrapperWidth => _filtersDrawerOpen ? "w-full lg:w-9/12" : "w-full";

    /// <summary>
    /// The hide action is dispatched before closing the modal, so the popup flag is already off
    /// when the page re-renders.
    /// </summary>
    private async Task HandleTroubleshootIssueClick()
    {
        // hide troubleshoot popup
        Dispatcher.Dispatch(new HideMCBTroubleshootPopupAction());
        await ModalService.Close();
    }

    private void HandleFiltersClicked()
    {
        _filtersDrawerOpen = !_filtersDrawerOpen;
    }

    private void HandleSelectAll()
    {
        // Requests the opposite of the current SelectAllToggled value, so repeated clicks
        // alternate between selecting and clearing everything.
        Dispatcher.Dispatch(new SetGlobalSelectionAction { GloballySelected = !ClassifyState.Value.SelectAllToggled });
    }

    /// <summary>
    /// Selection and expanded cards are reset because each tab reads a different transaction state,
    /// and leftovers from one list would not apply to the other.
    /// </summary>
    private void HandleTabChange(int newIndex)
    {
        _activeTabIndex = newIndex;
        _activeTab = (ReviewTab)newIndex;

        // clear any selected Transactions when switching tabs
        Dispatcher.Dispatch(new ClearAllSelectedTransactionsAction());

        // Close expanded cards on tab change
        Dispatcher.Dispatch(new CloseAllTransactionsAction());
    }

    private async Task OpenAddTransactionModal()
    {
        // No account is preset, and the form starts from a generic Deposit transaction.
        var parameters = new AddTransactionParameters
        {
            AccountId = null,
            Transaction = TransactionBase.GenericTransaction(Deposit)
        };

        var result = await ModalService.Show<AddTransactionModal, AddTransactionParameters, AddTransactionResult>(parameters, AddTransactionModal.ModalOptions);
        // A canceled modal or an empty message shows nothing; otherwise IsSuccess picks a success
        // or an error snackbar.
        if (result.Canceled || string.IsNullOrEmpty(result.Message)) return;

        SnackbarService.Add(result.Message, result.IsSuccess ? DisplayType.Success : DisplayType.Error);
    }

    private void SetTransactionId(long id)
    {
        TransactionId = id;
    }

    private void HandleTransactionListScroll(DomMeasurements domMeasurements)
    {
        // Storing the latest measurements is all that is needed, because
        // ShowFloatingScrollToTopButton recomputes from them on every render.
        _domMeasurements = domMeasurements;
    }

    private async Task HandleUpdateHistoricalPricesClick()
    {
        // The open modal is closed first so the bulk price modal replaces it rather than stacking
        // on it; the bulk modal's result is not used.
        await ModalService.Close();
        await ModalService.Show<BulkMissingHistoricalPriceModal, BulkMissingHistoricalPriceModal.Parameters, BulkMissingHistoricalPriceModal.Result>(new BulkMissingHistoricalPriceModal.Parameters(), BulkMissingHistoricalPriceModal.DefaultOptions);
    }

    private void OpenWarningModal(IconType iconType, DisplayType iconDisplayType, string title, RenderFragment content)
    {
        if (!AllWarningsVisible) return; // In default state, there is no modal to open.

        var options = new ModalOptions { Width = "w-full sm:w-96" };
        var parameters = new Modals.TransactionsWarningModal.Parameters
        {
            IconType = iconType,
            IconDisplayType = iconDisplayType,
            Title = title,
            Content = content
        };

        // The returned task is not awaited, so this handler returns once the modal is requested
        // and the modal's result is discarded.
        ModalService.Show<TransactionsWarningModal, Modals.TransactionsWarningModal.Parameters, Modals.TransactionsWarningModal.Result>(parameters, options);
    }

    private async Task FilterUncategorizedTransactions()
    {
        // Reloads page 1 of the review list, filtered to Unknown classification and non-ignored
        // transactions, while keeping the current page size, sort direction and server query id.
        Dispatcher.Dispatch(new LoadReviewTransactionsActionRequest(IndividualState.Value.IndividualId, AccountsState.Value.Accounts)
        {
            ClientPaginationDetails = new ClientPaginationDetails
            {
                PageItemLimit = ReviewState.Value.PageSize,
                PageNumbers = new[] { 1 },
                QueryId = ReviewState.Value.ServerPaginationDetails?.QueryId
            },
            TransactionFilters = new TransactionFilters
            {
                Classifications = new FilterItemMultiValue<Classification> { FieldName = nameof(TransactionFilters.Classifications), Values = new List<Classification> { Unknown }.ToImmutableHashSet() },
                NotIgnored = new FilterItemSingleValue<bool?> { FieldName = nameof(TransactionFilters.NotIgnored), Value = true },
            },
            SortDirection = ReviewState.Value.SortDirection
        });

        // Closes the open modal after the reload is dispatched; the reload finishes through the
        // store, not through this method.
        await ModalService.Close();
    }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // An empty or unparsable Tab leaves the default ReviewTab. Enum.TryParse also accepts
        // numeric strings, so "1" selects the enum member whose value is 1.
        if (!string.IsNullOrEmpty(Tab) && Enum.TryParse(Tab, out ReviewTab tabEnum))
        {
            _activeTab = tabEnum;
            _activeTabIndex = (int)tabEnum;
        }

        var windowSize = await WindowService.GetWindowMeasurements(true);
        _windowMeasurements = windowSize;

        // Below 640 the filters drawer starts closed. If measurements are null, the lifted
        // comparison is false and the drawer stays open.
        if (_windowMeasurements?.Width < 640)
        {
            _filtersDrawerOpen = false;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // Later renders skip this, so the type counts load once per page instance.
        if (!firstRender) return;

        // Counts exclude ignored transactions, matching the NotIgnored filter used by
        // FilterUncategorizedTransactions, so the uncategorized warning and its filtered list
        // agree.
        Dispatcher.Dispatch(new LoadTransactionTypeCountsActionRequest
        {
            TransactionFilters = new TransactionFilters
            {
                NotIgnored = new FilterItemSingleValue<bool?> { FieldName = nameof(TransactionFilters.NotIgnored), Value = true }
            }
        });
    }

    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
        // The same reset as on a tab change runs on disposal, so selection and expanded-card state
        // in the shared stores do not carry over after leaving the page.
        Dispatcher.Dispatch(new ClearAllSelectedTransactionsAction());
        Dispatcher.Dispatch(new CloseAllTransactionsAction());
        return base.DisposeAsyncCore(disposing);
    }

    public class FormModel
    {
    }
}
