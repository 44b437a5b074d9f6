/*
 * Fluxor reducer that handles a missing-basis warnings request by marking that slice of
 * TransactionWarningsState as loading; every other field is left unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;

public class LoadMissingBasisWarningsRequestReducer : Reducer<TransactionWarningsState, LoadMissingBasisWarningsActionRequest>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadMissingBasisWarningsActionRequest action)
    {
        // The nested with-expressions copy both records, so only LoadingValue changes inside
        // MissingBasisWarnings.
        return state with
        {
            MissingBasisWarnings = state.MissingBasisWarnings with {
                LoadingValue = LoadingValue.Loading
            }
        };
    }
}
