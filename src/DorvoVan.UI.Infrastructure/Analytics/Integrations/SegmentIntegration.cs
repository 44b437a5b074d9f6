/*
 * Bridges ISegmentIntegration calls to browser JavaScript functions on the analytics object:
 * track, alias, page and identify. Each call first asks getAnalyticsInitialized and drops the call
 * when it returns false; otherwise it invokes the target function. Errors from either step are
 * logged as warnings and never reach callers. Page names are turned into titles through IRouting
 * before they are sent.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using static DorvoVan.UI.Common.Logging.Logger;

namespace DorvoVan.UI.Infrastructure.Analytics.Integrations;

public class SegmentIntegration : ISegmentIntegration
{
  private readonly IJSRuntime _jsRuntime;
  private readonly ILogger<SegmentIntegration> _logger;
  private readonly IRouting _routing;

  private const string Track = "track";
  private const string Alias = "alias";
  private const string Page = "page";
  private const string Identify = "identify";

  /// <summary>
  /// For example, Identifier("page") yields "analytics.page".
  /// </summary>
  private static string Identifier(string functionName) => "analytics." + functionName;

  public SegmentIntegration(IJSRuntime jsRuntime, ILogger<SegmentIntegration> logger, IRouting routing)
  {
    _jsRuntime = jsRuntime;
    _logger = logger;
    _routing = routing;
  }

  public void InvokeTrackingEvent(
    string eventName,
    IDictionary<string, object> args,
    IDictionary<string, IDictionary<string, object>>? options)
  {
    InvokeJavascript(Identifier(Track), eventName, args, options);
  }

  public void InvokeAlias(string userId)
  {
    InvokeJavascript(Identifier(Alias), userId);
  }

  public void InvokePage(string pageName)
  {
    // The route is replaced by its display title, so an unknown route sends only the app display
    // name.
    InvokeJavascript(Identifier(Page), _routing.TitleForRoute(pageName));
  }

  public void InvokeIdentify(
    IAnalyticsIdentity identity,
    IDictionary<string, IDictionary<string, object>>? integrations = null)
  {
    // Arguments are passed by position as user id, trait dictionary and integrations. The
    // collection expression builds the params array, and a null integrations value is sent as a
    // null element.
    InvokeJavascript(Identifier(Identify), [
      identity.GetUserId(),
      identity.Arguments(),
      integrations
    ]);
  }

  /// <summary>
  /// Runs as async void, so callers continue at once and no result or exception is returned to
  /// them. The initialization check adds one extra interop round trip to every call.
  /// </summary>
  private async void InvokeJavascript(string identifier, params object[] args)
  {
    try
    {
      // If this function does not exist in the page, the interop call throws, the catch below logs
      // it, and nothing is sent.
      var isInitialized = await _jsRuntime.InvokeAsync<bool>("getAnalyticsInitialized");

      if (!isInitialized)
      {
        return;
      }
      
      await _jsRuntime.InvokeVoidAsync(identifier, args);
    }
    catch (Exception ex)
    {
      _logger.LogWarning(ex, nameof(SegmentIntegration));
    }
  }
}
