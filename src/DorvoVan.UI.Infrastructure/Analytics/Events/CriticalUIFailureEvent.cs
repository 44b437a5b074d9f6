/*
 * A CriticalUIFailure event holding three optional strings, Source, SentryEventId and Message,
 * each set only at initialization.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class CriticalUIFailureEvent : IAnalyticsEvent
{
  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.CriticalUIFailure;
  }

  public string? Source { get; init; }
  public string? SentryEventId { get; init; }
  public string? Message { get; init; }
}
