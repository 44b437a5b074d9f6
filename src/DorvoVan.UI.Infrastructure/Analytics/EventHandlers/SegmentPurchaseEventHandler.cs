/*
 * Sends a Report Purchased event to Segment with revenue and year from a ReportPurchasedEvent,
 * keeping it away from the Mixpanel and BigQuery destinations through the integrations option.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class SegmentPurchaseEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    private const string EventName = "Report Purchased";

    public SegmentPurchaseEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    public AnalyticsEventType EventType() =>
        AnalyticsEventType.ReportPurchase;

    public void Track(IAnalyticsEvent evt)
    {
        var reportPurchasedEvent = evt as ReportPurchasedEvent;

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
            EventName,
            new Dictionary<string, object>()
            {
                { "revenue", reportPurchasedEvent.PriceInCents / (decimal)100 },
                { "year", reportPurchasedEvent.Year }
            },
            options);
    }
}
