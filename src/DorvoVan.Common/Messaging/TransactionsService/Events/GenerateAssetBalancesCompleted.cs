namespace DorvoVan.Messaging.TransactionsService.Events;

/// <summary>
/// Sent when the asset balances have been recalculated.
/// </summary>
public class GenerateAssetBalancesCompleted
{
}
