/*
 * Maps the filter, paging and metadata choices of a transaction-load action onto query objects,
 * and turns a filter query into a day-headers search query. Each update method writes straight
 * into the query it is given instead of returning a new one, so a caller can apply the filter,
 * pagination and metadata updates to one object in turn. The filter update overwrites each filter
 * field it handles on every call, so values left on a reused query do not carry over.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions.TransactionsService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Extensions;

public static class TransactionFiltersExtensions
{
    public static void UpdateTransactionFiltersQuery(
        this ILoadTransactionFiltersActionRequest action,
        ITransactionFiltersQuery query
    )
    {
        var dateRange = action.TransactionFilters?.TimeFilter;
        var startingAtMs = dateRange?.minDate?.ToUnixTimeMilliseconds();
        var endingAtMs = dateRange?.maxDate?.ToUnixTimeMilliseconds();

        // Only Ascending maps to SortOrder.Default; every other direction value maps to
        // SortOrder.Reconcile.
        var sortDirection = action.SortDirection == SortDirection.Ascending
            ? SortOrder.Default
            : SortOrder.Reconcile;

        var manuallyCreated = action.TransactionFilters?.ManuallyCreated?.Value;
        // An Ignored filter with a value wins. Otherwise NotIgnored set to true becomes false,
        // which asks for non-ignored transactions only. Otherwise null means no filter. For
        // example, Ignored unset and NotIgnored true gives false.
        var ignored = action.TransactionFilters?.Ignored?.Value.HasValue == true
            ? action.TransactionFilters.Ignored.Value
            : action.TransactionFilters?.NotIgnored?.Value == true
                ? false
                : (bool?)null;
        var edited = action.TransactionFilters?.Edited?.Value;
        var hasNotes = action.TransactionFilters?.HasNotes?.Value;
        var classificationFilters = action.TransactionFilters
            ?.Classifications
            ?.Values
            ?.Select(c => c.Value)
            .ToImmutableList();

        // Missing account ids become an empty list rather than null, unlike assets, addresses and
        // warning types, which stay null when absent.
        var platformAccountIds = action.TransactionFilters?.Accounts?.Values is null
            ? ImmutableList<Guid>.Empty
            : action.TransactionFilters?.Accounts?.Values.ToImmutableList();

        var assetIds = action.TransactionFilters?.Assets?.Values?.ToImmutableList();
        var isInflowFilter = action.TransactionFilters?.Inflows?.Value;
        var isOutflowFilter= action.TransactionFilters?.Outflows?.Value;
        var transactionIds = action.TransactionFilters?.TransactionIds?.Values is null
            ? ImmutableList<long>.Empty
            : action.TransactionFilters?.TransactionIds?.Values?.ToImmutableList();
        var addresses = action.TransactionFilters?.Addresses?.Values?.ToImmutableList();
        var warningTypes = action.TransactionFilters?.WarningTypes?.Values?.ToImmutableList();

        query.SortOrder = sortDirection;
        query.StartingAtMs = startingAtMs;
        query.EndingAtMs = endingAtMs;
        query.ManuallyCreated = manuallyCreated;
        query.Edited = edited;
        query.Ignored = ignored;
        query.HasNotes = hasNotes;
        query.Classifications = classificationFilters;

        query.TransactionsIds = transactionIds;

        query.AssetIds = assetIds;
        // AssetIds is always set. The same list is also sent as inflow or outflow ids only when
        // that flag is true, so Inflows true and Outflows false fills InflowAssetIds and leaves
        // OutflowAssetIds null.
        query.InflowAssetIds = isInflowFilter == true ? assetIds : null;
        query.OutflowAssetIds = isOutflowFilter == true ? assetIds : null;

        query.PlatformAccountIds = platformAccountIds;
        // Platform ids are always cleared, so filtering here goes by account ids only.
        query.PlatformIds = null;

        query.Addresses = addresses;
        query.WarningTypes = warningTypes;
    }

    public static void UpdateTransactionPaginationQuery(
        this ILoadTransactionsActionRequest action,
        ITransactionPaginationQuery query,
        ITransactionState state
    )
    {
        // A page size from the action wins; otherwise the state's configured size is used.
        var pageLimit = action.ClientPaginationDetails?.PageItemLimit ?? state.PageSize;

        // The first and last requested page numbers bound the range, so [3, 4, 5] gives pages 3 to
        // 5. A missing list gives 1, and any value below 1 is raised to 1 below.
        var pageStart = action.ClientPaginationDetails?.PageNumbers?.FirstOrDefault() ?? 1;
        var pageEnd = action.ClientPaginationDetails?.PageNumbers?.LastOrDefault() ?? 1;

        query.PageSize = pageLimit;
        query.PageStart = pageStart < 1 ? 1 : pageStart;
        query.PageEnd = pageEnd < 1 ? 1 : pageEnd;
        // A total count is always requested, whatever the action asks for.
        query.IncludeTotalCount = true;
    }

    public static void UpdateTransactionMetadataOptionsQuery(
        this ILoadTransactionsActionRequest action,
        ITransactionMetadataOptionsQuery query
    )
    {
        query.MetadataOptions = new MetadataOptions
        {
            IncludeAssetBalances = action.IncludeAssetBalances,
            IncludeInflowOutflowAssets = action.IncludeInflowOutflowAssets,
        };
    }

    public static SearchDayHeadersQuery GetSearchDayHeadersQuery(this ITransactionFiltersQuery query)
    {
        var request = query as SearchDayHeadersQuery;
        // An existing SearchDayHeadersQuery is returned as the same instance, so later changes to
        // the source query also show in the result.
        if (query is SearchDayHeadersQuery)
        {
            return request;
        }

        // Any other query type is copied field by field into a fresh instance. The lists are
        // shared rather than cloned.
        request = new SearchDayHeadersQuery();
        request.SortOrder = query.SortOrder;
        request.StartingAtMs = query.StartingAtMs;
        request.EndingAtMs = query.EndingAtMs;
        request.ManuallyCreated = query.ManuallyCreated;
        request.Edited = query.Edited;
        request.Ignored = query.Ignored;
        request.HasNotes = query.HasNotes;
        request.Classifications = query.Classifications;
        request.TransactionsIds = query.TransactionsIds;
        request.AssetIds = query.AssetIds;
        request.InflowAssetIds = query.InflowAssetIds;
        request.OutflowAssetIds = query.OutflowAssetIds;
        request.PlatformAccountIds = query.PlatformAccountIds;
        request.PlatformIds = query.PlatformIds;
        request.Addresses = query.Addresses;
        request.WarningTypes = query.WarningTypes;

        return request;
    }
}
