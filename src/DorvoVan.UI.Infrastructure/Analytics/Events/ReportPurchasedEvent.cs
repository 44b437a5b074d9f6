/*
 * A ReportPurchase event carrying an integer PriceInCents and an optional Year string, both set
 * only at initialization.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class ReportPurchasedEvent : IAnalyticsEvent
{
  public int PriceInCents { get; init; }
  public string? Year { get; init; }

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.ReportPurchase;
  }
}
