using System;
using DorvoVan.UI.Infrastructure.Analytics.Enums;

namespace DorvoVan.UI.Infrastructure.Analytics.Abstractions
{
    /**
        * Every analytics.io event should have an  associated handler used for transmitting an event
        */
    public interface IAnalyticsEventHandler
    {
        /**
            * Type of event this handler handles
            */
        AnalyticsEventType EventType();

        /**
            * Transmit an event to analytics.io
            */
        void Track(IAnalyticsEvent evt);
    }
}
