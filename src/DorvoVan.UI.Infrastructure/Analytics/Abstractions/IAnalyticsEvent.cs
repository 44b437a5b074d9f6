using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Abstractions
{
    /**
        * Base interface for an analytics.io event
        */
    public interface IAnalyticsEvent
    {
        /**
            * Type of the event
            */
        AnalyticsEventType EventType();
    }
}
