/*
 * Carries the requested CountryName, which can be set after construction.
 * CountryIntegrationRequestedEventHandler reports it under the key countryName.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class CountryIntegrationRequestedEvent : IAnalyticsEvent
{
  public string? CountryName { get; set; }

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.CountryIntegrationRequested;
  }
}
