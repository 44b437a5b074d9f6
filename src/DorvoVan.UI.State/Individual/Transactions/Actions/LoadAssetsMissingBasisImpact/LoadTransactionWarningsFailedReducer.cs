/*
 * Sets the missing basis impact loading flag to Loaded when loading transaction warnings fails, so
 * it does not remain at Loading; the stored impact map is left unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadAssetsMissingBasisImpact;

public class LoadTransactionWarningsFailedReducer : Reducer<TransactionWarningsState, LoadTransactionWarningsRequestFailed>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadTransactionWarningsRequestFailed action)
    {
        return state with
        {
            MissingBasisImpactForAssetLoadingValue = LoadingValue.Loaded,
        };
    }
}
