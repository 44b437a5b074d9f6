/*
 * Fluxor feature registering the transactions metadata state under a display name, starting from
 * its empty state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public class TransactionsMetadataFeature : Feature<TransactionMetadataState>
{
    public override string GetName() => "Individual - Transactions Metadata";

    protected override TransactionMetadataState GetInitialState()
        => TransactionMetadataState.Empty;
}
