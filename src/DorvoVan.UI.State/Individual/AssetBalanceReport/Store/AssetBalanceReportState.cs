/*
 * Holds the state of the asset balance report page as an immutable record. The state covers the
 * asset and account selection, the overviews and warnings keyed by asset and account, the balance
 * entries, and the transaction list's sorting and paging. Derived properties look up the overview
 * and warning for the current selection. The dependency handler lets the loader build the initial
 * load action only once both the individual state and the accounts state report Loaded. It
 * subscribes to both so the check runs again whenever either changes.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;

public record AssetBalanceReportState : ILoadable<AssetBalanceReportState>, ITransactionState
{
    /// <summary>
    /// This property has a public setter, unlike the other members, so it can change outside a
    /// with-expression.
    /// </summary>
    public LoadingValue LoadingValue { get; set; }

    public string? SelectedAssetId { get; init; }

    public Guid? SelectedAccountId { get; init; }

    public LoadingValue AccountOptionsLoadingValue { get; init; }

    /// <summary>
    /// Maps an asset id to a list of account ids.
    /// </summary>
    public IImmutableDictionary<string, IImmutableList<Guid>> AccountIdsForAssetId { get; init; } =
        ImmutableDictionary<string, IImmutableList<Guid>>.Empty;

    public IImmutableList<string> AssetIds { get; init; } = ImmutableList<string>.Empty;

    public IImmutableDictionary<AssetBalanceReportKey, AssetBalanceOverview> AssetBalanceOverviewForAsset { get; init; } =
        ImmutableDictionary<AssetBalanceReportKey, AssetBalanceOverview>.Empty;

    /// <summary>
    /// A null account id and Guid.Empty both mean "all accounts", so callers must treat these two
    /// values as equivalent.
    /// </summary>
    public bool AllAccountsSelected =>
        SelectedAccountId is null ||
        SelectedAccountId == Guid.Empty;

    public LoadingValue BalanceEntriesLoadingValue { get; init; }

    public IImmutableDictionary<long, AssetBalanceReportEntry> BalanceReportEntriesByTransactionId { get; init; } =
        ImmutableDictionary<long, AssetBalanceReportEntry>.Empty;

    public LoadingValue AssetBalanceWarningLoadingValue { get; init; }

    /// <summary>
    /// The lookup returns null both for a missing key and for a key stored with null, so callers
    /// cannot tell these cases apart.
    /// </summary>
    public IImmutableDictionary<AssetBalanceReportKey, long?> WarningForAssetAccount { get; init; } =
        ImmutableDictionary<AssetBalanceReportKey, long?>.Empty;

    public bool TroubleshootingSectionVisible { get; init; }

    /// <summary>
    /// The troubleshooting section starts open, but it stays hidden until
    /// TroubleshootingSectionVisible is set, which defaults to false.
    /// </summary>
    public bool TroubleshootingSectionOpen { get; init; } = true;

    public static AssetBalanceReportState Empty => new();

    /// <summary>
    /// Unloading drops every loaded value and resets all properties to their defaults, including
    /// PageSize 50 and descending sort.
    /// </summary>
    public AssetBalanceReportState Unload() => Empty;

    #region Transaction List State

    public LoadingValue TransactionsListLoadingValue { get; init; }

    public IImmutableList<long> TransactionIds { get; init; } = ImmutableList<long>.Empty;

    public SortDirection SortDirection { get; init; } = SortDirection.Descending;

    public TransactionFilters TransactionFilters { get; init; }

    public ClientPaginationDetails ClientPaginationDetails { get; init; }

    public ServerPaginationDetails ServerPaginationDetails { get; init; }

    public Guid CurrentRequestId { get; init; }

    public int PageSize { get; init; } = 50;

    #endregion
    
    /// <summary>
    /// Returns null when no asset is selected. Otherwise the key combines the asset with the
    /// selected account, which may be null for all accounts.
    /// </summary>
    public long? SelectedAssetBalanceWarningTransactionId =>
        SelectedAssetId is null ? null : GetBalanceWarningTransaction(AssetBalanceReportKey.Create(SelectedAssetId, SelectedAccountId));
    private long? GetBalanceWarningTransaction(AssetBalanceReportKey key) =>
        WarningForAssetAccount.GetValueOrDefault(key);

    /// <summary>
    /// Returns null when no asset is selected, or when no overview is stored yet under that asset
    /// and account key.
    /// </summary>
    public AssetBalanceOverview? SelectedBalanceReportOverview =>
        SelectedAssetId is null ? null : GetOverview(AssetBalanceReportKey.Create(SelectedAssetId, SelectedAccountId));
    
    private AssetBalanceOverview? GetOverview(AssetBalanceReportKey key) =>
        AssetBalanceOverviewForAsset.GetValueOrDefault(key);
}

public class AssetBalanceReportStateDependencyHandler : IStateDependencyHandler<AssetBalanceReportState>
{
    private readonly IStateLoader<IndividualState> _individualState;
    private readonly IStateLoader<Features.Individual.Accounts.Core.Store.AccountsState> _accountsState;

    public AssetBalanceReportStateDependencyHandler(
        IStateLoader<IndividualState> individualState,
        IStateLoader<Features.Individual.Accounts.Core.Store.AccountsState> accountsState)
    {
        _individualState = individualState;
        _accountsState = accountsState;
    }

    /// <summary>
    /// The null-forgiving operators assume CheckDependencies has already returned true. Calling
    /// this earlier can fail on a null state value.
    /// </summary>
    public object CreateLoadStateAction() =>
        new Actions.LoadBalanceReport.LoadBalanceReportAction(_individualState.Value!.IndividualId, _accountsState.Value!.Accounts)
        {
            InitialLoad = true
        };

    /// <summary>
    /// Both dependencies must be Loaded; any other state of either one blocks the load.
    /// </summary>
    public bool CheckDependencies() =>
        _individualState.LoadingState == LoadingValue.Loaded &&
        _accountsState.LoadingState == LoadingValue.Loaded;

    /// <summary>
    /// Both subscriptions are returned as one handle, so the caller only has a single object to
    /// dispose.
    /// </summary>
    public IDisposable Subscribe(Action callback) =>
        new DisposableGroup(new List<IDisposable>
        {
            _individualState.Subscribe(callback),
            _accountsState.Subscribe(callback)
        });
}
