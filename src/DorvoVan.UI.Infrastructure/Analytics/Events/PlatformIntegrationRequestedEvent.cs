/*
 * Carries an optional PlatformName, which can be set after construction, under the
 * PlatformIntegrationRequested event type.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class PlatformIntegrationRequestedEvent : IAnalyticsEvent
{
  public string? PlatformName { get; set; }

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.PlatformIntegrationRequested;
  }
}
