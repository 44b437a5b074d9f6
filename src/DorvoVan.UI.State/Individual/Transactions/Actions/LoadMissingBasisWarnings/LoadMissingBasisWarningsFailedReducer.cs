/*
 * On a failed warnings request, only sets the missing basis warnings loading flag to Loaded,
 * leaving every asset's stored warnings unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;

public class LoadMissingBasisWarningsFailedReducer : Reducer<TransactionWarningsState, LoadMissingBasisWarningsRequestFailed>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingBasisWarningsRequestFailed action)
    {
        return state with
        {
            MissingBasisWarnings = state.MissingBasisWarnings with
            {
                LoadingValue = Infrastructure.Loading.Models.LoadingValue.Loaded,
            }
        };
    }
}
