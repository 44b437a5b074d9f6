/*
 * Event kinds; each handler's EventType returns one, and a value can have more than one handler,
 * as ReportPurchase and SignUp do.
 */
namespace DorvoVan.UI.Infrastructure.Analytics.Enums
{
    public enum AnalyticsEventType
    {
        ReportPurchase,
        BasicReportPurchase,
        Login,
        SignUp,
        UnclassifiableTransaction,
        CountryIntegrationRequested,
        PlatformIntegrationRequested,
        OnboardingComplete,
        CriticalUIFailure,
        ApiError,
        AffiliateLinkCopied,
        PortfolioTrackingLinkFollowed,
        WarningFeedback,
    }
}
