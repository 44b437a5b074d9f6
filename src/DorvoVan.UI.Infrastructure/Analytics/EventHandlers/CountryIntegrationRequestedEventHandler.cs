/*
 * Sends a "Country Integration Requested" tracking call whose only property is the requested
 * country name.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class CountryIntegrationRequestedEventHandler : IAnalyticsEventHandler
{
  private readonly ISegmentIntegration _segmentIntegration;

  public CountryIntegrationRequestedEventHandler(ISegmentIntegration segmentIntegration)
  {
    _segmentIntegration = segmentIntegration;
  }

  private static string EventName => "Country Integration Requested";

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.CountryIntegrationRequested;
  }

  public void Track(IAnalyticsEvent evt)
  {
    // Expects a CountryIntegrationRequestedEvent; any other runtime type leaves this null, and the
    // read below throws.
    var transactionCategorizationError = evt as CountryIntegrationRequestedEvent;

    // The null-forgiving operator only silences the compiler: a null CountryName is stored as a
    // null dictionary value. Options are passed as null.
    _segmentIntegration.InvokeTrackingEvent(EventName, new Dictionary<string, object>
    {
      {"countryName", transactionCategorizationError!.CountryName!}
    }, null);
  }
}
