/*
 * Sends a Critical UI Failure event to Segment with source, Sentry event ID and message
 * properties, and no options.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class CriticalUIFailureEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    public CriticalUIFailureEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    private static string EventName => "Critical UI Failure";

    public AnalyticsEventType EventType() => AnalyticsEventType.CriticalUIFailure;

    public void Track(IAnalyticsEvent evt)
    {
        // A null or other event type does not throw: the as cast gives null, so source becomes
        // "Unknown" and the other two properties empty strings.
        var criticalEvent = evt as CriticalUIFailureEvent;

        var source = criticalEvent?.Source ?? "Unknown";

        _segmentIntegration.InvokeTrackingEvent(EventName, new Dictionary<string, object>
        {
            { "source", source },
            { "sentryEventId", criticalEvent?.SentryEventId ?? "" },
            { "message", criticalEvent?.Message ?? "" }
        }, null);
    }
}
