/*
 * Immutable tally of transactions by kind: trades, withdrawals, deposits and uncategorized.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionTypeCounts
{
    public int Trades { get; init; }
    public int Withdrawals { get; init; }
    public int Deposits { get; init; }
    public int Uncategorized { get; init; }
}
