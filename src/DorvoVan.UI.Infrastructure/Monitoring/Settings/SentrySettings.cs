/*
 * Carries the Sentry DSN passed to Monitor.Initialize, set once through the constructor.
 */
namespace DorvoVan.UI.Infrastructure.Monitoring.Settings;

public class SentrySettings : ISentrySettings
{
    public SentrySettings(string dsn)
    {
        Dsn = dsn;
    }

    public string Dsn { get; }
}
