/*
 * Action carrying one resolved address label, which LoadRecordLabelReducer writes into the
 * transaction details state.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;

public record LoadRecordLabelAction
{
    public required AddressLabel AddressLabel { get; init; }
}
