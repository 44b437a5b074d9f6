/*
 * Fluxor feature registering the transaction details state under a display name, starting from an
 * empty state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public class TransactionDetailsFeature : Feature<TransactionDetailsState>
{
    public override string GetName() => "Individual - Transaction Details";

    protected override TransactionDetailsState GetInitialState()
        => TransactionDetailsState.Empty;
}
