/*
 * Carries the Source of a copied affiliate link. Its AffiliateLinkCopied type routes it to
 * AffiliateLinkCopiedEventHandler, which sends Source as a string.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Events;

public class AffiliateLinkCopiedEvent : IAnalyticsEvent
{
  public AnalyticsEventType EventType()
  {
    return AnalyticsEventType.AffiliateLinkCopied;
  }

  public AffiliateLinkSource Source { get; init; }
}
