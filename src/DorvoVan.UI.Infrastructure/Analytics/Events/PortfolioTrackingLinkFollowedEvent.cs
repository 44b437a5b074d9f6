/*
 * A property-less event declared as a record, so every instance compares equal by value. Its type
 * is PortfolioTrackingLinkFollowed.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public record PortfolioTrackingLinkFollowedEvent : IAnalyticsEvent
{
  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.PortfolioTrackingLinkFollowed;
  }
}
