/*
 * Sends a Provided Warning Feedback event to Segment with the warning's name, user ID, asset ID
 * and whether it was marked helpful, without options.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class WarningFeedbackEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    public WarningFeedbackEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    private static string EventName => "Provided Warning Feedback";

    public AnalyticsEventType EventType() => AnalyticsEventType.WarningFeedback;

    public void Track(IAnalyticsEvent evt)
    {
        // Unlike the as-cast handlers, any other event type or null returns quietly and nothing is
        // sent.
        if (evt is not WarningFeedbackEvent warningFeedbackEvent) return;
        
        var eventProperties = new Dictionary<string, object>()
        {
            { "eventName", warningFeedbackEvent.Name },
            { "userId", warningFeedbackEvent.UserId },
            { "assetId", warningFeedbackEvent.AssetId },
            { "isHelpful", warningFeedbackEvent.IsHelpful }
        };
        
        _segmentIntegration.InvokeTrackingEvent(EventName, eventProperties, null);
    }
}
