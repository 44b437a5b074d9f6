namespace DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateFile;

/// <summary>
/// Whether the user chose to import the file again.
/// </summary>
public record Result(bool Continue);
