namespace DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateFile;

/// <summary>
/// Payload of the duplicate-file import feature: the uploaded file was imported before.
/// </summary>
public class Context
{
    public string FileName { get; set; } = string.Empty;
}
