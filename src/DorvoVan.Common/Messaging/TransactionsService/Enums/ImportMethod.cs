namespace DorvoVan.Messaging.TransactionsService.Enums;

/// <summary>
/// How an import token gets its data. The numbers follow the transactions-service API enum
/// (File = 0 … Manual = 5); Unknown is this client's fallback.
/// </summary>
public enum ImportMethod
{
    FileUpload = 0,
    ApiConnection = 1,
    OAuth = 2,
    Blockchain = 3,
    Partner = 4,
    Manual = 5,
    Unknown = 6,
}
