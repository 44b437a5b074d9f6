/*
 * Empty record whose dispatch alone asks for every expanded transaction to be collapsed.
 */
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions
{
    public record CloseAllTransactionsAction
    {
        // Action is empty
    }
}
