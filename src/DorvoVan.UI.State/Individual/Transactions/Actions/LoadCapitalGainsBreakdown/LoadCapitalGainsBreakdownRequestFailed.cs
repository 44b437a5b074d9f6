/*
 * Signals that loading one transaction's capital gains breakdown failed, identified by id.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadCapitalGainsBreakdown;
public record LoadCapitalGainsBreakdownRequestFailed(long TransactionId);
