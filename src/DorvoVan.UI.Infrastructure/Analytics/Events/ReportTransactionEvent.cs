/*
 * Holds four optional, settable strings: Text, PlatformName, TransactionId and UserId. They are
 * reported under the UnclassifiableTransaction type, which differs from the class name, so
 * handlers must match on that enum value.
 */
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class ReportTransactionEvent : IAnalyticsEvent
{
  public string? Text { get; set; }
  public string? PlatformName { get; set; }
  public string? TransactionId { get; set; }
  public string? UserId { get; set; }

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.UnclassifiableTransaction;
  }
}
