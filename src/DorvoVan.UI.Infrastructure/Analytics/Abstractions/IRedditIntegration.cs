using System.Collections.Generic;

namespace DorvoVan.UI.Infrastructure.Analytics.Abstractions;

/// <summary>
/// Reddit tracking, which takes no options parameter.
/// </summary>
public interface IRedditIntegration
{
    /**
     * Track an event on this service.
     */
    void InvokeTrackingEvent(string eventName, IDictionary<string, object> args);
}
