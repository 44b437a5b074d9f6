/*
 * Sends a fixed Portfolio Tracking Link Followed event to Segment with null properties and
 * options; the event passed in is never read, so any IAnalyticsEvent, even null, produces the same
 * call.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class PortfolioTrackingLinkFollowedEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    public PortfolioTrackingLinkFollowedEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    public AnalyticsEventType EventType() =>
        AnalyticsEventType.PortfolioTrackingLinkFollowed;

    public void Track(IAnalyticsEvent evt) =>
        _segmentIntegration.InvokeTrackingEvent(
            "Portfolio Tracking Link Followed",
            null,
            null);
}
