namespace DorvoVan.Messaging.TransactionsService.Features.Import.Automatic.Filter;

/// <summary>
/// Payload of the automatic-filter import feature. All instants are Unix milliseconds.
/// </summary>
public class Context
{
    public long CurrentInstant { get; set; }

    public long? LatestTimestampOnPlatformAccount { get; set; }

    public long? PreviousImportCreatedAt { get; set; }
}
