/*
 * Holds an integer error code and an optional service name. ApiErrorEventHandler sends both and
 * replaces a null service with an empty string.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class ApiErrorEvent : IAnalyticsEvent
{
  public int ErrorCode { get; init; }
  public string? Service { get; init; }

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.ApiError;
  }
}
