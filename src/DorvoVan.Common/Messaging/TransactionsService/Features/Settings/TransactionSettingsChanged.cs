namespace DorvoVan.Messaging.TransactionsService.Features.Settings;

/// <summary>
/// Sent when the transaction settings of an individual have changed.
/// </summary>
public class TransactionSettingsChanged
{
    public Guid IndividualId { get; set; }
}
