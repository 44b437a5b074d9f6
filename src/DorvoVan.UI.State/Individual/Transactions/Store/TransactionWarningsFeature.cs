/*
 * Registers the transaction warnings state with Fluxor under a display name, starting from
 * TransactionWarningsState.Empty.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public class TransactionWarningsFeature : Feature<TransactionWarningsState>
{
    public override string GetName() => "Individual - Transaction Warnings";

    protected override TransactionWarningsState GetInitialState() => TransactionWarningsState.Empty;
}
