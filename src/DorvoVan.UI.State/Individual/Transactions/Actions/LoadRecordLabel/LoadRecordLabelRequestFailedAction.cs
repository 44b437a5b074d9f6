/*
 * Failure result for one record and chain; its address and blockchain rebuild the same state key
 * that the request reducer created.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public record LoadRecordLabelRequestFailedAction
{
    public required TransactionRecord Record { get; init; }
    public required Blockchain Blockchain { get; init; }
}
