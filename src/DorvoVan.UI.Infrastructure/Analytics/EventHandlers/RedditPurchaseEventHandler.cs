/*
 * Reports a report purchase to Reddit as a Purchase event with value, currency and item count; it
 * answers to the same ReportPurchase type as the Segment purchase handler.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class RedditPurchaseEventHandler : IAnalyticsEventHandler
{
    private readonly IRedditIntegration _redditIntegration;

    private const string EventName = "Purchase";

    public RedditPurchaseEventHandler(IRedditIntegration redditIntegration) =>
        _redditIntegration = redditIntegration;

    public void Track(IAnalyticsEvent evt)
    {
        var reportPurchasedEvent = evt as ReportPurchasedEvent;

        _redditIntegration.InvokeTrackingEvent(
            EventName,
            new Dictionary<string, object>
            {
                { "value", reportPurchasedEvent.PriceInCents / (decimal)100 },
                { "currency", "USD" },
                { "itemCount", 1 }
            });
    }

    public AnalyticsEventType EventType() =>
        AnalyticsEventType.ReportPurchase;
}
