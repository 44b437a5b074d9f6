using Microsoft.Extensions.Logging;
using Sentry.Extensions.Logging;

namespace DorvoVan.UI.Infrastructure.Configuration.Extensions;

public static class LoggingBuilderExtensions
{
  /// <summary>
  /// Adds Sentry as a logging provider only; InitializeSdk is false, so the SDK must be initialised
  /// elsewhere or nothing is sent.
  /// </summary>
  public static ILoggingBuilder ConfigureSentry(
    this ILoggingBuilder builder)
  {
    return builder
      .AddSentry(options =>
      {
        options.InitializeSdk = false;
        // Debug and above become breadcrumbs, while only Error and above become Sentry events.
        options.MinimumBreadcrumbLevel = LogLevel.Debug;
        options.MinimumEventLevel = LogLevel.Error;
      });
  }
}
