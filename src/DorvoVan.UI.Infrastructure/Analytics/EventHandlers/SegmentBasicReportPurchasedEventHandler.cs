/*
 * Sends a year-specific purchase event to Segment for a BasicReportPurchasedEvent, with empty
 * properties and an options object that switches off the Mixpanel and BigQuery destinations.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class SegmentBasicReportPurchasedEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    public SegmentBasicReportPurchasedEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    /// <summary>
    /// The Year string is followed by " Report Purchased", so each year becomes its own event name,
    /// distinct from the plain Report Purchased event.
    /// </summary>
    private static string EventName(string year) => year + " Report Purchased";

    public AnalyticsEventType EventType() =>
        AnalyticsEventType.BasicReportPurchase;

    public void Track(IAnalyticsEvent evt)
    {
        // Must be a BasicReportPurchasedEvent; otherwise reading Year throws.
        var reportPurchasedEvent = evt as BasicReportPurchasedEvent;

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

        _segmentIntegration.InvokeTrackingEvent(
            EventName(reportPurchasedEvent.Year), new Dictionary<string, object>(), options);
    }
}
