/*
 * Holds the immutable state for transaction warnings: warning id sets, per-asset missing-basis and
 * missing-price data, list sorting and paging settings, and separate loading flags for each part.
 * Changes are made by copying the record with `with`. Unload goes back to the Empty baseline but
 * keeps two display toggles. ILoadable ties the state to the loading infrastructure through those
 * members.
 */
using System.Collections.Immutable;
using DorvoVan.Numerics;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store
{
    public record TransactionWarningsState : ILoadable<TransactionWarningsState>, ITransactionState
    {
        /// <summary>
        /// The warning collections default to empty immutable instances, so readers never see null
        /// before the first load, and updates replace a collection rather than mutating it.
        /// </summary>
        public IImmutableSet<long> DistinctIds { get; init; } = ImmutableHashSet<long>.Empty;
        public IImmutableDictionary<long, IImmutableSet<string>> MissingHistoricalPriceIds { get; init; } = ImmutableDictionary<long, IImmutableSet<string>>.Empty;
        public IImmutableSet<long> MinNegativeBalanceIds { get; init; } = ImmutableHashSet<long>.Empty;
        public ImmutableHashSet<string> AssetIdsWithMissingBasis { get; init; } = ImmutableHashSet<string>.Empty;
        public IImmutableDictionary<string, AssetAmountMissing> AmountMissingByAssetId { get; init; } = ImmutableDictionary<string, AssetAmountMissing>.Empty;
        public IImmutableDictionary<string, ImmutableList<MissingAssetPriceInfo>> MissingPricesAssets { get; init; } = ImmutableDictionary<string, ImmutableList<MissingAssetPriceInfo>>.Empty;
        public string? SelectedAssetId { get; init; }
        public IImmutableDictionary<string, MissingBasisOverview> MissingBasisOverviewForAsset { get; init; } = ImmutableDictionary<string, MissingBasisOverview>.Empty;
        public IImmutableDictionary<string, BigDecimal> MissingBasisImpactForAsset { get; init; } = ImmutableDictionary<string, BigDecimal>.Empty;
        public MissingBasisWarnings MissingBasisWarnings { get; init; } = new MissingBasisWarnings();

        public Guid CurrentRequestId { get; init; }

        /// <summary>
        /// Like ShowMissingBasisTroubleshootingPopup, this defaults to true and is carried through
        /// Unload, so once set to false it stays false after a reset.
        /// </summary>
        public bool ExpertReviewInfoVisible { get; init; } = true;

        /// <summary>
        /// Sorting defaults to descending and page size to 50 items. Empty is built with new(), so
        /// these initializers also apply to the reset state.
        /// </summary>
        public IImmutableList<long> TransactionIds { get; init; } = ImmutableList<long>.Empty;
        public SortDirection SortDirection { get; init; } = SortDirection.Descending;
        public int PageSize { get; init; } = 50;
        public TransactionFilters? TransactionFilters { get; init; }
        public ClientPaginationDetails ClientPaginationDetails { get; init; }
        public ServerPaginationDetails ServerPaginationDetails { get; init; }

        public LoadingValue LoadingValue { get; init; }

        /// <summary>
        /// These loading flags sit apart from LoadingValue so each part's load state can be set on
        /// its own. Empty sets all five to Unloaded.
        /// </summary>
        public LoadingValue TransactionsListLoadingValue { get; init; }
        public LoadingValue MissingBasisImpactForAssetLoadingValue { get; init; }
        public LoadingValue MissingPricesAssetsLoadingValue { get; init; }
        public LoadingValue SaveMissingPricesAssetsLoadingValue { get; init; }

        /// <summary>
        /// Starting from Empty resets every collection, filter, selection, request id and loading
        /// flag. The two visibility flags are then copied back from the current instance, e.g. a
        /// state with ExpertReviewInfoVisible false unloads to one where it is still false.
        /// </summary>
        public TransactionWarningsState Unload() =>
            Empty with { ShowMissingBasisTroubleshootingPopup = ShowMissingBasisTroubleshootingPopup, ExpertReviewInfoVisible = ExpertReviewInfoVisible };

        /// <summary>
        /// Each access builds a new instance, with all loading flags Unloaded and other members at
        /// their initializer or type default values.
        /// </summary>
        public static TransactionWarningsState Empty => new()
        {
            LoadingValue = LoadingValue.Unloaded,
            TransactionsListLoadingValue = LoadingValue.Unloaded,
            MissingBasisImpactForAssetLoadingValue = LoadingValue.Unloaded,
            MissingPricesAssetsLoadingValue = LoadingValue.Unloaded,
            SaveMissingPricesAssetsLoadingValue = LoadingValue.Unloaded
        };

        public bool ShowMissingBasisTroubleshootingPopup { get; init; } = true;
    }
}
