using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadTransactionDetails;

/// <summary>
/// Makes a request to get the transaction details state for the view.
/// </summary>
public record LoadTransactionDetailsActionRequest
{
    /// <summary>
    /// The transaction whose details are to be fetched.
    /// </summary>
    public required Transaction Transaction { get; init; }
}
