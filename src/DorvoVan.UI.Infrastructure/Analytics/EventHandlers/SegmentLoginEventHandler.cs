/*
 * Sends a Logged In event to Segment with empty properties; the incoming event is not read.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class SegmentLoginEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    private const string EventName = "Logged In";

    public SegmentLoginEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    public AnalyticsEventType EventType() => AnalyticsEventType.Login;

    public void Track(IAnalyticsEvent evt)
    {
        // In Segment's integrations option a false value stops delivery to that destination, so
        // this login reaches neither Mixpanel nor BigQuery; a fresh dictionary is built per call.
        var options = new Dictionary<string, IDictionary<string, object>>
        {
            {
                "integrations", new Dictionary<string, object>
                {
                    { "Mixpanel", false },
                    { "BigQuery", false }
                }
            }
        };

        _segmentIntegration.InvokeTrackingEvent(EventName, new Dictionary<string, object>(), options);
    }
}
