/*
 * Turns an AffiliateLinkCopiedEvent into a tracking call named "Affiliate Link Copied", with the
 * event's Source as its only property.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class AffiliateLinkCopiedEventHandler : IAnalyticsEventHandler
{
  private readonly ISegmentIntegration _segmentIntegration;

  public AffiliateLinkCopiedEventHandler(ISegmentIntegration segmentIntegration)
  {
    _segmentIntegration = segmentIntegration;
  }

  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.AffiliateLinkCopied;
  }

  private static string EventName => "Affiliate Link Copied";

  public void Track(IAnalyticsEvent evt)
  {
    // Analytics.Track routes here only events that report AffiliateLinkCopied. Any other runtime
    // type makes this cast null, and the Source read below then throws NullReferenceException.
    var linkCopiedEvent = evt as AffiliateLinkCopiedEvent;

    // Source is sent as the enum member's name through ToString, and the options argument is null.
    _segmentIntegration.InvokeTrackingEvent(
      EventName,
      new Dictionary<string, object>
      {
        {"source", linkCopiedEvent!.Source.ToString()},
      },
      null);
  }
}
