/*
 * Sets up Sentry error reporting for the UI and shapes each event before it is sent. Initialize
 * configures the SDK and installs two hooks. The first is a breadcrumb filter that drops noisy or
 * oversized breadcrumbs. The second is AddEventData, which copies entries from the exception's
 * Data dictionary onto the event's user, request, contexts and tags. AddEventData then calls
 * SetCustomFingerprint so recurring API failures group into fixed buckets, and it uses
 * CreateContextFromUserAgent to turn a user-agent string into browser and OS contexts.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Monitoring.Settings;
using System.Collections;
using System.Text;
using DorvoVan.UI.Common.Enums;
using Sentry;
using UAParser;

namespace DorvoVan.UI.Infrastructure.Monitoring;

public static class Monitor
{
    /// <summary>
    /// Length limits for tag keys and for every copied value before they are attached to an event.
    /// </summary>
    private const int MaxKeyLength = 32;
    private const int MaxValueLength = 200;

    /// <summary>
    /// Returns the handle from SentrySdk.Init; disposing it shuts the SDK down, allowing up to the
    /// five-second ShutdownTimeout for queued events.
    /// </summary>
    public static IDisposable Initialize(ISentrySettings settings, string environment, string version)
    {
        return SentrySdk.Init(options =>
        {
            options.Release = version ?? "<Unknown>";
            options.Dsn = settings.Dsn;
            options.ShutdownTimeout = TimeSpan.FromSeconds(5);
            options.Environment = environment;
            options.MaxQueueItems = 500;
            options.SendDefaultPii = true;
            options.AttachStacktrace = true;
            // SDK debug output is on only when environment equals "Development" exactly, case
            // included.
            options.Debug = environment == "Development";
            options.DeduplicateMode = DeduplicateMode.SameExceptionInstance;
            options.DiagnosticLogger = new Sentry.Infrastructure.ConsoleDiagnosticLogger(SentryLevel.Debug);
            
            // NOTE: Set before breadcrumb hook to NOT log breadcrumbs under certain conditions.
            options.SetBeforeBreadcrumb(crumb =>
            {
                var excludedCategories = new[]
                {
                        "Microsoft.AspNetCore.Components.RenderTree.Renderer",
                        "System.Net.Http.HttpClient.ApiHttpClient.LogicalHandler",
                        "System.Net.Http.HttpClient.Default.LogicalHandler",
                        "System.Net.Http.HttpClient.Default.ClientHandler",
                        "Microsoft.Extensions.Http.DefaultHttpClientFactory"
                };

                // Returning null from this hook drops the breadcrumb entirely.
                if (excludedCategories.Contains(crumb.Category))
                    return null;

                // For VirtualScroll, only breadcrumbs at Warning level or above are kept; Debug
                // and Info ones are dropped.
                if (crumb.Category == "DorvoVan.UI.Blazor.Components.Common.VirtualScroll.VirtualScroll" && (crumb.Level == BreadcrumbLevel.Debug || crumb.Level == BreadcrumbLevel.Info))
                    return null;

                var crumbMessage = crumb?.Message ?? "<Empty Breadcrumb Message>";
                // Encoding.Unicode counts two bytes per UTF-16 unit, so a message over 2500
                // characters is dropped. For example, a 3000-character message is 6000 bytes. A
                // null message is measured through its placeholder and is kept.
                return Encoding.Unicode.GetByteCount(crumbMessage) > 5000 ? null : crumb;
            });

            options.SetBeforeSend(AddEventData);
        });
        
    }

    // NOTE:  exception data entries are copied onto the event. Keys of LogEventDataLabel map to the matching Sentry fields,
    //        all other keys become "Tags", which allow grouping and aggregation.
    private static SentryEvent AddEventData(SentryEvent sentryEvent)
    {           
        // An event without an exception has no Data to copy and gets no custom fingerprint.
        if (sentryEvent.Exception == null)
            return sentryEvent;

        foreach (DictionaryEntry kvp in sentryEvent.Exception.Data)
        {
            if (kvp.Value == null)
                continue;

            // The value is the entry's ToString result passed through Truncate with the 200 limit;
            // null values never reach this point.
            var value = kvp.Value.ToString()?.Truncate(MaxValueLength);

            // Inside the switch, continue moves on to the next Data entry, so a matched label
            // never also becomes a tag. A LogEventDataLabel value that is not listed falls out of
            // the switch and is tagged under its enum name.
            if (kvp.Key is LogEventDataLabel key)
            {
                switch (key)
                {
                    case LogEventDataLabel.Useragent:
                        // Replaces the whole Contexts object, discarding any contexts already on
                        // the event.
                        sentryEvent.Contexts = CreateContextFromUserAgent(value);
                        continue;
                    case LogEventDataLabel.AdminId:
                        sentryEvent.User.Id = value;
                        continue;
                    case LogEventDataLabel.AdminName:
                        sentryEvent.User.Username = value;
                        continue;
                    case LogEventDataLabel.AdminEmailAddress:
                        sentryEvent.User.Email = value;
                        continue;
                    case LogEventDataLabel.AccountId:
                        sentryEvent.SetTag("individual.id", value);
                        continue;
                    case LogEventDataLabel.Url:
                        sentryEvent.Request.Url = value;
                        continue;
                    case LogEventDataLabel.RequestData:
                        sentryEvent.Request.Data = value;
                        continue;
                }
            }

            // Any other key becomes a tag named by its ToString result, passed through Truncate
            // with the 32 limit.
            sentryEvent.SetTag(kvp.Key.ToString()?.Truncate(MaxKeyLength), value);
        }

        // Runs after all Data entries are copied and changes grouping only, not content.
        SetCustomFingerprint(sentryEvent);
        return sentryEvent;
    }

    /// <summary>
    /// Only ApiException events get a fingerprint; all others keep Sentry's default grouping. A
    /// fixed fingerprint merges every matching event into one issue, whatever its stack trace. The
    /// matching cases are status 429, status 502 or 520, cancellations and timeouts, and fetch
    /// failures carrying one of the two listed messages.
    /// </summary>
    private static void SetCustomFingerprint(SentryEvent @event)
    {
        if (@event.Exception is not ApiException apiException)
            return;

        switch (apiException.StatusCode)
        {
            case 429:
                @event.SetFingerprint("api-rate-limit");
                break;
            case 502 or 520:
                @event.SetFingerprint("api-cloudflare-exception");
                break;
            default:
                // Checked only for status codes other than those above. Any other inner exception,
                // or a message that does not match, leaves the default grouping.
                if (apiException.InnerException is OperationCanceledException or TimeoutException)
                {
                    @event.SetFingerprint("api-cancellation");
                }
                else if (apiException.InnerException is HttpRequestException && 
                         (apiException.Message == "TypeError: Failed to fetch" || apiException.Message == "TypeError: Load failed"))
                {
                    @event.SetFingerprint("api-generic-http-exception");
                }
                break;
        }
    }

    /// <summary>
    /// Keeps only the family names and major versions of the parsed browser and operating system.
    /// </summary>
    private static SentryContexts CreateContextFromUserAgent(string userAgent)
    {
        var client = Parser.GetDefault().Parse(userAgent);
        return new SentryContexts
        {
            Browser = { Name = client.UA.Family, Version = client.UA.Major },
            OperatingSystem = { Name = client.OS.Family, Version = client.OS.Major }
        };
    }
}
