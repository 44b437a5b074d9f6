using Microsoft.Extensions.Logging;
using Sentry.Extensions.Logging;

namespace DorvoVan.UI.Infrastructure.Configuration.Extensions;

public static class LoggingBuilderExtensions
{
  /// <summary>
  /// Adds Sentry as a logging provider only; the SDK is initialised by Monitor.Initialize, or nothing
  /// is sent.
  /// </summary>
  public static ILoggingBuilder ConfigureSentry(
    this ILoggingBuilder builder)
  {
    return builder
      .AddSentry(options =>
      {
        // Debug and above become breadcrumbs, while only Error and above become Sentry events.
        options.MinimumBreadcrumbLevel = LogLevel.Debug;
        options.MinimumEventLevel = LogLevel.Error;
      });
  }
}
