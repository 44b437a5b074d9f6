/*
 * Reports an ApiErrorEvent as a tracking call named "API Error" that carries the numeric error
 * code and the service name.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class ApiErrorEventHandler : IAnalyticsEventHandler
{
  private readonly ISegmentIntegration _segmentIntegration;

  public ApiErrorEventHandler(ISegmentIntegration segmentIntegration)
  {
    _segmentIntegration = segmentIntegration;
  }

  private static string EventName => "API Error";

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.ApiError;
  }

  public void Track(IAnalyticsEvent evt)
  {
    // Expects an ApiErrorEvent; any other runtime type leaves this null, and the property reads
    // below throw.
    var transactionCategorizationError = evt as ApiErrorEvent;

    // A null Service becomes an empty string, so the payload always has both keys. An empty
    // options dictionary is passed here rather than null.
    _segmentIntegration.InvokeTrackingEvent(
      EventName, 
      new Dictionary<string, object>
      {
        {"errorCode", transactionCategorizationError!.ErrorCode},
        {"service", transactionCategorizationError!.Service ?? ""},
      }, 
      new Dictionary<string, IDictionary<string, object>>());
  }
}
