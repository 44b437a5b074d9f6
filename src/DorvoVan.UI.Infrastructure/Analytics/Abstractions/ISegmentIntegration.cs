using System.Collections.Generic;

namespace DorvoVan.UI.Infrastructure.Analytics.Abstractions;

/// <summary>
/// Contract for sending calls to Segment. Options such as "integrations" map destination names to
/// settings.
/// </summary>
public interface ISegmentIntegration
{
    /**
     * Set the current page this segment service is associated with
     * Any outbound  segment service calls will include the current page value in the request
     * for context
     */
    void InvokePage(string pageName);

    /**
     * Associate two segment users (typically a known UserId and an anonymous GUID generated
     * from the client service).
     * Normally should be called before a call to Identify to associate identities
     */
    void InvokeAlias(string userId);

    /**
     * Add and link user identification along with arbitrary properties to Segment service.
     */
    void InvokeIdentify(IAnalyticsIdentity identity,
        IDictionary<string, IDictionary<string, object>> args = null);

    /**
     * Track an event on this service.
     */
    void InvokeTrackingEvent(string eventName, IDictionary<string, object> args,
        IDictionary<string, IDictionary<string, object>> options);
}
