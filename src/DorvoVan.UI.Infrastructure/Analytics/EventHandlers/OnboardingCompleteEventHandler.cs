/*
 * Sends the fixed Onboarding Complete event to Segment, passing null for both properties and
 * options; the incoming event's content is never read, so every OnboardingComplete event is
 * reported alike.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Events;

namespace DorvoVan.UI.Infrastructure.Analytics.EventHandlers;

public class OnboardingCompleteEventHandler : IAnalyticsEventHandler
{
    private readonly ISegmentIntegration _segmentIntegration;

    private const string EventName = "Onboarding Complete";

    public OnboardingCompleteEventHandler(ISegmentIntegration segmentIntegration) =>
        _segmentIntegration = segmentIntegration;

    public AnalyticsEventType EventType() => AnalyticsEventType.OnboardingComplete;

    public void Track(IAnalyticsEvent evt) =>
        _segmentIntegration.InvokeTrackingEvent(
            EventName,
            null,
            null);
}
