/*
 * Gives TransactionWarningsState an unload reducer; dispatching its UnloadStateAction returns
 * TransactionWarningsState.Unload().
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Infrastructure.Loading.Actions.Implementations;

public class TransactionWarningsStateUnloadReducer : UnloadStateReducer<TransactionWarningsState>
{
}
