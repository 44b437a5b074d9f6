/*
 * Exposes the Sentry DSN as a setting.
 */
namespace DorvoVan.UI.Infrastructure.Monitoring.Settings
{
    public interface ISentrySettings
    {
        string Dsn { get; }
    }
}
