/*
 * Sends a Signed Up event to Segment with empty properties and never reads the event passed in.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class SegmentSignUpEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    private const string EventName = "Signed Up";

    public SegmentSignUpEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    public AnalyticsEventType EventType() => AnalyticsEventType.SignUp;

    public void Track(IAnalyticsEvent evt)
    {
        // Same integrations option as the login and purchase handlers: Mixpanel and BigQuery are
        // set to false, so Segment skips those destinations.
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
