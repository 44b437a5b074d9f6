/*
 * Sends an Integration Requested event to Segment whose one property, platformName, comes from the
 * PlatformIntegrationRequestedEvent, with no options.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class PlatformIntegrationRequestedEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    public PlatformIntegrationRequestedEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    private static string EventName => "Integration Requested";

    public AnalyticsEventType EventType() =>
        AnalyticsEventType.PlatformIntegrationRequested;

    public void Track(IAnalyticsEvent evt)
    {
        // The event must be a PlatformIntegrationRequestedEvent: any other type, or null, makes
        // the cast null and reading PlatformName throws NullReferenceException.
        var portfolioTrackingLinkFollowedEvent = evt as PlatformIntegrationRequestedEvent;

        _segmentIntegration.InvokeTrackingEvent(
            EventName,
            new Dictionary<string, object>
            {
                { "platformName", portfolioTrackingLinkFollowedEvent.PlatformName }
            },
            null);
    }
}
