namespace DorvoVan.Messaging.TransactionsService.Enums;

/// <summary>
/// Severity of a failure event, numbered like Microsoft.Extensions.Logging.LogLevel.
/// </summary>
public enum EventLevel
{
    Trace = 0,
    Information = 2,
    Info = Information,
    Warning = 3,
    Warn = Warning,
    Error = 4,
    Critical = 5,
}
