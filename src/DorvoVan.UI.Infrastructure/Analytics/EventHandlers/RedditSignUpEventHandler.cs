/*
 * Sends a SignUp event with no properties to Reddit for every SignUp event, ignoring its content;
 * SegmentSignUpEventHandler handles the same event type for Segment.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class RedditSignUpEventHandler : IAnalyticsEventHandler
{
    private readonly IRedditIntegration _redditIntegration;

    private const string EventName = "SignUp";

    public RedditSignUpEventHandler(IRedditIntegration redditIntegration) =>
        _redditIntegration = redditIntegration;

    public AnalyticsEventType EventType() =>
        AnalyticsEventType.SignUp;

    public void Track(IAnalyticsEvent evt) => _redditIntegration.InvokeTrackingEvent(EventName, null);
}
