/*
 * A Sentry exception processor that also attaches labeled string extras to an exception.
 */
using Sentry.Extensibility;

using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Infrastructure.Monitoring.Abstractions;

public interface IErrorEventProcessor : ISentryEventExceptionProcessor
{
    void ApplyEventData(Exception exception, IDictionary<LogEventDataLabel, string> extras);
}
