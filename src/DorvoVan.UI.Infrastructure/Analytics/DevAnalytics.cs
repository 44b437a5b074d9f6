/*
 * An IAnalytics variant that forwards only Identify to ISegmentIntegration. Track, Alias and Page
 * write their input to the console and call no integration.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using Newtonsoft.Json;
using static System.Console;
using static DorvoVan.UI.Common.Logging.Logger;

namespace DorvoVan.UI.Infrastructure.Analytics;

public class DevAnalytics : IAnalytics
{
  private readonly ISegmentIntegration _segmentIntegration;

  public DevAnalytics(
    ISegmentIntegration segmentIntegration,
    IEnumerable<IAnalyticsEventHandler> eventHandlers)
  {
    _segmentIntegration = segmentIntegration;
  }

  public void Identify(
    IAnalyticsIdentity identity,
    IDictionary<string, IDictionary<string, object>>? integrations = null)
  {
    _segmentIntegration.InvokeIdentify(identity, integrations);
  }

  public void Track(IAnalyticsEvent evt)
  {
    // The whole event is serialized as indented JSON with Newtonsoft.Json, so its public
    // properties appear; for example, an ApiErrorEvent prints ErrorCode and Service.
    WriteLine("Track invoked - evt - " + JsonConvert.SerializeObject(evt, Formatting.Indented));
  }

  public void Alias(string userId)
  {
    WriteLine("Alias invoked - userId " + userId);
  }

  public void Page(string pageName)
  {
    WriteLine("Page invoked - pageName " + pageName);
  }

  public void Group()
  {
    throw new NotImplementedException();
  }
}
