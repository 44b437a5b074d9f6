namespace DorvoVan.UI.Infrastructure.Analytics.Abstractions;

/// <summary>
/// Facade over the analytics services; Track sends each event to the handlers for its event type.
/// </summary>
public interface IAnalytics
{
    /**
     * Set user identity
     */
    void Identify(IAnalyticsIdentity identity, IDictionary<string, IDictionary<string, object>> integrations = null);

    /**
     * Track the user's actions. Trigger any of the handlers created in your Analytics.io dashboard
     */
    void Track(IAnalyticsEvent evt);

    /// <summary>
    /// Links the current anonymous id to userId, and should be called before Identify.
    /// </summary>
    void Alias(string userId);

    void Page(string pageName);

    void Group();
}
