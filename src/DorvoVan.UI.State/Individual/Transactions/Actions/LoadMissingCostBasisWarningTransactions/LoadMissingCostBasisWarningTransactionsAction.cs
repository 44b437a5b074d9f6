/*
 * Action type for the missing cost basis transactions load, adding nothing to
 * LoadTransactionsActionBase.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingCostBasisWarningTransactions;

public record LoadMissingCostBasisWarningTransactionsAction : LoadTransactionsActionBase;
