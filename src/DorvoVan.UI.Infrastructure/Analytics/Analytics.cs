/*
 * Routes analytics calls from the UI. Track sends an event to every injected
 * IAnalyticsEventHandler whose EventType equals the event's EventType. Identify, Alias and Page
 * skip the handlers and go straight to the shared ISegmentIntegration.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using static DorvoVan.UI.Common.Logging.Logger;

namespace DorvoVan.UI.Infrastructure.Analytics;

public class Analytics : IAnalytics
{
  private readonly IEnumerable<IAnalyticsEventHandler> _eventHandlers;
  private readonly ISegmentIntegration _segmentIntegration;

  public Analytics(
    ISegmentIntegration segmentIntegration,
    IEnumerable<IAnalyticsEventHandler> eventHandlers)
  {
    _eventHandlers = eventHandlers;
    _segmentIntegration = segmentIntegration;
  }

  public void Identify(
    IAnalyticsIdentity identity,
    IDictionary<string, IDictionary<string, object>>? integrations = null)
  {
    _segmentIntegration.InvokeIdentify(identity, integrations);
  }

  public void Track(IAnalyticsEvent evt)
  {
    // Matching is by enum value, so one event can reach several handlers, and an event type with
    // no registered handler is dropped silently. The filter is lazy and runs again on each call.
    var handlersForEvent = _eventHandlers.Where(h => h.EventType() == evt.EventType());

    foreach (var handler in handlersForEvent)
    {
      handler.Track(evt);
    }
  }

  public void Alias(string userId)
  {
    _segmentIntegration.InvokeAlias(userId);
  }

  public void Page(string pageName)
  {
    _segmentIntegration.InvokePage(pageName);
  }

  public void Group()
  {
    throw new NotImplementedException();
  }
}
