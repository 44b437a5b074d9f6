/*
 * Sends an Unclassifiable Transaction Reported event to Segment carrying the user ID, platform
 * name, transaction ID and text from a ReportTransactionEvent, with no options.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class ReportTransactionEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    public ReportTransactionEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    private static string EventName => "Unclassifiable Transaction Reported";

    public AnalyticsEventType EventType() =>
        AnalyticsEventType.UnclassifiableTransaction;

    public void Track(IAnalyticsEvent evt)
    {
        // Only a ReportTransactionEvent works here: for anything else the as cast gives null and
        // the first property read throws, before Segment is called.
        var reportUnclassifiableTransactionEvent = evt as ReportTransactionEvent;

        _segmentIntegration.InvokeTrackingEvent(EventName, new Dictionary<string, object>
        {
            { "userId", reportUnclassifiableTransactionEvent.UserId },
            { "platformName", reportUnclassifiableTransactionEvent.PlatformName },
            { "transactionId", reportUnclassifiableTransactionEvent.TransactionId },
            { "text", reportUnclassifiableTransactionEvent.Text }
        }, null);
    }
}
