/*
 * A property-less event that only identifies itself as OnboardingComplete to the analytics
 * routing.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class OnboardingCompleteEvent : IAnalyticsEvent
{
  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.OnboardingComplete;
  }
}
