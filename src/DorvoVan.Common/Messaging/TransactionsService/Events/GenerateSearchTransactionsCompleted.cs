namespace DorvoVan.Messaging.TransactionsService.Events;

/// <summary>
/// Sent when the transaction search data has been rebuilt.
/// </summary>
public class GenerateSearchTransactionsCompleted
{
}
