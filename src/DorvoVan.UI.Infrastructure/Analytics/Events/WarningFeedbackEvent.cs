/*
 * A WarningFeedback event whose four properties are all required, so an object initializer must
 * set Name, IsHelpful, AssetId and UserId. Because Name must be set, its null! default is always
 * replaced.
 */
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class WarningFeedbackEvent : IAnalyticsEvent
{
  public required string Name { get; init; } = null!;
  public required bool IsHelpful { get; init; }
  public required string AssetId { get; init; }
  public required string UserId { get; init; }
    
  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.WarningFeedback;
  }
}
