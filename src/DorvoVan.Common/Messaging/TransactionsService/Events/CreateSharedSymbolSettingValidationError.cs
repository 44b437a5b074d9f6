namespace DorvoVan.Messaging.TransactionsService.Events;

/// <summary>
/// Sent when a shared ticker symbol setting could not be saved.
/// </summary>
public class CreateSharedSymbolSettingValidationError
{
    public string ErrorMessage { get; set; } = string.Empty;
}
