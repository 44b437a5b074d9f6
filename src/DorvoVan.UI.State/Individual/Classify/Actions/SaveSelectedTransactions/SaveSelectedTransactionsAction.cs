/*
 * Payload-free record dispatched as an action; it carries no data.
 */
namespace DorvoVan.UI.State.Features.Individual.Classify.Actions.SaveSelectedTransactions;

public record SaveSelectedTransactionsAction;
