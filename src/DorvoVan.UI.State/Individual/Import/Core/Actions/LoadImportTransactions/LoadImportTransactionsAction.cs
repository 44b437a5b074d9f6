/*
 * Result action whose transaction ids and pagination fill the import view's list.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportTransactions;

public record LoadImportTransactionsAction : LoadTransactionsActionBase
{
}
