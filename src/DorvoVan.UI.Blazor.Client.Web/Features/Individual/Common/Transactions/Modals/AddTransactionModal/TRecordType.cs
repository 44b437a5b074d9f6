/*
 * Enumerates five record types: sent, received, fee, margin gain, margin loss.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public enum TRecordType
{
    Sent,
    Received,
    Fee,
    MarginGain,
    MarginLoss
}
