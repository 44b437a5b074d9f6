/*
 * A property-less event whose only content is its Login event type.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class LoginEvent : IAnalyticsEvent
{
  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.Login;
  }
}
