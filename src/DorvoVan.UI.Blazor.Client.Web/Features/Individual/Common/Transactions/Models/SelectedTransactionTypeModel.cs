/*
 * Holds a transaction id together with a selected classification, kept both as an id and as the
 * full object.
 */
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Models;

public class SelectedTransactionTypeModel
{
    public long TransactionId { get; set; }
    public int SelectedClassificationId { get; set; }
    public Classification SelectedClassification { get; set; }
}
