/*
 * Describes a request to load Review transactions. By default it asks for non-ignored
 * transactions, newest first, with group headers. LoadReviewTransactionsRequestReducer copies its
 * query into ReviewState, and LoadReviewTransactionsEffect may replace the filters and sort before
 * loading.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Review.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Review.Core.Actions.LoadReviewTransactions;

public record LoadReviewTransactionsActionRequest : LoadTransactionsActionRequestBase, ILoadAction<ReviewState>
{

    /// <summary>
    /// Only IndividualId and Accounts are passed in, each tagged with DependsOn and its own name.
    /// The query members get defaults here, and an initializer or a with expression can replace
    /// them.
    /// </summary>
    public LoadReviewTransactionsActionRequest(
        [DependsOn(nameof(IndividualId))] Guid IndividualId,
        [DependsOn(nameof(Accounts))] IImmutableDictionary<Guid, Account> Accounts)
    {
        this.IndividualId = IndividualId;
        this.Accounts = Accounts;
        // The default filter sets NotIgnored to true, so a fresh request leaves out ignored
        // transactions.
        this.TransactionFilters = new TransactionFilters
        {
            NotIgnored = new FilterItemSingleValue<bool?>
            {
                Value = true,
                FieldName = nameof(TransactionFilters.NotIgnored)
            }
        };
        this.SortDirection = SortDirection.Descending;
        this.LoadGroupHeaders = true;
    }

    public Guid IndividualId { get; init; }
    
    public IImmutableDictionary<Guid, Account> Accounts { get; init; }
    
    public override TransactionFilters TransactionFilters { get; init; }
    
    public override SortDirection SortDirection { get; init; }

    public override bool LoadGroupHeaders { get; init; }
    
    /// <summary>
    /// Defaults to false. Only when it is true does LoadReviewTransactionsEffect apply the filters
    /// query from the page address.
    /// </summary>
    public bool InitialLoad { get; init; }

    /// <summary>
    /// Yields only the two constructor values, so positional deconstruction skips the query
    /// members.
    /// </summary>
    public void Deconstruct(
        out Guid IndividualId,
        out IImmutableDictionary<Guid, Account> Accounts)
    {
        IndividualId = this.IndividualId;
        Accounts = this.Accounts;
    }
}
