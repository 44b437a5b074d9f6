/*
 * Registers the transactions filter data state with Fluxor under a display name, starting from
 * TransactionsFilterDataState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public class TransactionsFilterDataFeature : Feature<TransactionsFilterDataState>
{
    public override string GetName() => "Individual - Transactions Filter Data";

    protected override TransactionsFilterDataState GetInitialState() => TransactionsFilterDataState.Empty;
}
