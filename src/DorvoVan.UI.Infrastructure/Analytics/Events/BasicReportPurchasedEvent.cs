/*
 * An event of type BasicReportPurchase that carries an optional Year as a string, set only at
 * initialization.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class BasicReportPurchasedEvent : IAnalyticsEvent
{
  public string? Year { get; init; }

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.BasicReportPurchase;
  }
}
