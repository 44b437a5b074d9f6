namespace DorvoVan.Messaging.TransactionsService.Features.Import.Automatic.Filter;

/// <summary>
/// The chosen import range, both bounds in Unix milliseconds.
/// </summary>
public record Result(long StartingAfter, long EndingOn);
