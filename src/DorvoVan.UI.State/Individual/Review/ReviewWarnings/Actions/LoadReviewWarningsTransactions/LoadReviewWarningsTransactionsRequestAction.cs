/*
 * Describes a request to load review-warnings transactions, built from the individual id, accounts
 * and warning transaction ids that the request depends on. It sets default filters, group headers
 * and sort direction, and an InitialLoad flag that lets the effect apply URL query filters.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Review.ReviewWarnings.Actions.LoadReviewWarningsTransactions;

public record LoadReviewWarningsTransactionsRequestAction(
    [DependsOn("IndividualId")] Guid IndividualId,
    [DependsOn("Accounts")] IImmutableDictionary<Guid, Account> Accounts,
    [DependsOn("DistinctIds")] IImmutableSet<long> DistinctIds
) : LoadTransactionsActionRequestBase, ILoadAction<ReviewWarningsState>
{
    /// <summary>
    /// The default filter hides ignored transactions and keeps only ids in DistinctIds. A caller
    /// that sets TransactionFilters in an initializer replaces this whole object, so the NotIgnored
    /// filter is lost unless the new filters carry it.
    /// </summary>
    public override TransactionFilters? TransactionFilters { get; init; } = new TransactionFilters {
        NotIgnored = new FilterItemSingleValue<bool?> {
            Value = true,
            FieldName = nameof(TransactionFilters.NotIgnored),
        },
        TransactionIds = new FilterItemMultiValue<long> {
            Values = DistinctIds,
        },
    };
    
    public override bool LoadGroupHeaders { get; init; } = true;

    public override SortDirection SortDirection { get; init; } = SortDirection.Descending;
    
    /// <summary>
    /// Within this code only the dependency handler sets this to true.
    /// </summary>
    public bool InitialLoad { get; init; } = false;
}
