/*
 * After a failed warnings request, sets LoadingValue to Loaded so loading ends; warning sets from
 * any earlier load are left unchanged.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionWarnings;

public class LoadTransactionWarningsFailedReducer : Reducer<TransactionWarningsState, LoadTransactionWarningsRequestFailed>
{
    public override TransactionWarningsState Reduce(TransactionWarningsState state, LoadTransactionWarningsRequestFailed action)
    {
        return state with
        {
            LoadingValue = LoadingValue.Loaded
        };
    }
}
