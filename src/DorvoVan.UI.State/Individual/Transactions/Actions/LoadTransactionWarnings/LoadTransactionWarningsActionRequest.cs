/*
 * Requests a load of TransactionWarningsState for one individual; IndividualId carries a DependsOn
 * attribute naming IndividualId, and SilentLoad is an init-only flag that defaults to false.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;

public record LoadTransactionWarningsActionRequest(
        [DependsOn("IndividualId")]
        Guid IndividualId) : ILoadAction<TransactionWarningsState>
{
    public bool SilentLoad { get; init; }
}
