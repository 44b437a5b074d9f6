/*
 * Read-only application settings: environment, base address, Sentry DSN, log level, Stripe public
 * key, display name, Canny app ID, two feature flags, affiliates per export type and a report
 * year.
 */
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using DorvoVan.Common;

namespace DorvoVan.UI.Infrastructure.Configuration.Abstractions
{
    public interface IAppConfig
    {
        string Environment { get; }

        string BaseAddress { get; }

        string SentryDsn { get; }

        LogLevel LogLevel { get; }

        string StripePublicKey { get; }

        string AppDisplayName { get; }

        string CannyAppId { get; }

        bool UseReduxDevTools { get; }

        bool EnableTaxConsultationMenuItem { get; }
        
        IDictionary<ExportType, ReportAffiliate> ReportAffiliates { get; }

        int SafeHarborReportYear { get; }
    }
}
