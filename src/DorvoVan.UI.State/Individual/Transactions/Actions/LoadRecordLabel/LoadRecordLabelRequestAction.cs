/*
 * Request to resolve the label of one transaction record's address on the given chain; it drives
 * both LoadRecordLabelRequestReducer and LoadRecordLabelEffect.
 */
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public record LoadRecordLabelRequestAction
{
    public required TransactionRecord Record { get; init; }
    public required Blockchain Blockchain { get; init; }
}
