/*
 * Holds the UI's startup settings as a set of read-only properties that are filled once through
 * the constructor and read through IAppConfig. A static factory builds a neutral instance for
 * tests.
 */
using DorvoVan.Common;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace DorvoVan.UI.Infrastructure.Configuration;

public class AppConfig : IAppConfig
{
    /// <summary>
    /// Stores each argument exactly as given, with no validation. Null strings stay null, and the
    /// caller's own dictionary instance is kept rather than copied.
    /// </summary>
    public AppConfig(
        string environment,
        string baseAddress,
        string sentryDsn,
        LogLevel logLevel,
        string stripePublicKey,
        string appDisplayName,
        string cannyAppId,
        bool useReduxDevTools,
        bool enableTaxConsultationMenuItem,
        IDictionary<ExportType, ReportAffiliate> reportAffiliates,
        int safeHarborReportYear)
    {
        Environment = environment;
        BaseAddress = baseAddress;
        SentryDsn = sentryDsn;
        LogLevel = logLevel;
        StripePublicKey = stripePublicKey;
        AppDisplayName = appDisplayName;
        CannyAppId = cannyAppId;
        UseReduxDevTools = useReduxDevTools;
        EnableTaxConsultationMenuItem = enableTaxConsultationMenuItem;
        ReportAffiliates = reportAffiliates;
        SafeHarborReportYear = safeHarborReportYear;
    }

    public string Environment { get; }

    public string BaseAddress { get; }

    public string SentryDsn { get; }

    public LogLevel LogLevel { get; }

    public string StripePublicKey { get; }

    public string AppDisplayName { get; }

    public string CannyAppId { get; }

    public bool UseReduxDevTools { get; }

    public bool EnableTaxConsultationMenuItem { get; }

    /// <summary>
    /// The property cannot be reassigned, but its type is IDictionary, so entries can still be
    /// added or removed after construction and every holder sees the change.
    /// </summary>
    public IDictionary<ExportType, ReportAffiliate> ReportAffiliates { get; }

    public int SafeHarborReportYear { get; }

    /// <summary>
    /// Builds a new instance on every access, so tests never share state. Strings are empty, the
    /// log level is Warning, Redux dev tools are on, the tax consultation menu item is off and the
    /// affiliate map is empty.
    /// </summary>
    public static AppConfig TestConfig => new AppConfig(
        environment: string.Empty,
        baseAddress: string.Empty,
        sentryDsn: string.Empty,
        logLevel: LogLevel.Warning,
        stripePublicKey: string.Empty,
        appDisplayName: string.Empty,
        cannyAppId: string.Empty,
        useReduxDevTools: true,
        enableTaxConsultationMenuItem: false,
        reportAffiliates: new Dictionary<ExportType, ReportAffiliate>(),
        safeHarborReportYear: 2025);
}
