/*
 * Sends tracking events through JS interop to a browser function named rdt and logs any failure as
 * a warning.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using static DorvoVan.UI.Common.Logging.Logger;

namespace DorvoVan.UI.Infrastructure.Analytics.Integrations;

public class RedditIntegration : IRedditIntegration
{
  private readonly IJSRuntime _jsRuntime;
  private readonly ILogger<RedditIntegration> _logger;

  private const string Reddit = "rdt";
  private const string Track = "track";

  public RedditIntegration(IJSRuntime jsRuntime, ILogger<RedditIntegration> logger)
  {
    _jsRuntime = jsRuntime;
    _logger = logger;
  }

  private async Task InvokeJavascript(string identifier, params object[] args)
  {
    try
    {
      await _jsRuntime.InvokeVoidAsync(identifier, args);
    }
    catch (Exception ex)
    {
      // The failure is swallowed here, so a missing script or a JavaScript error never reaches the
      // caller.
      _logger.LogWarning(ex, nameof(RedditIntegration));
    }
  }

  /// <summary>
  /// This results in the call rdt("track", eventName, args). The method is async void, so callers
  /// continue before the interop call completes.
  /// </summary>
  public async void InvokeTrackingEvent(string eventName, IDictionary<string, object> args)
  {
    await InvokeJavascript(Reddit, Track, eventName, args);
  }
}
