/*
 * Declares the request that starts filter-data loading for one individual, keyed on IndividualId
 * and carrying a SilentLoad flag, along with an empty failure record.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionsFilterData;

public record LoadTransactionsFilterDataRequestActionFailed;

public record LoadTransactionsFilterDataRequestAction([DependsOn(nameof(IndividualId))] Guid IndividualId) : ILoadAction<TransactionsFilterDataState>
{
    public bool SilentLoad { get; init; }
}
