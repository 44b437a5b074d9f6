/*
 * Turns a failed API call into user feedback chosen by its HTTP status code. TryHandleError first
 * attaches the status code, request path and request body to the error-monitoring event and tracks
 * an analytics event. It then picks one outcome: a snackbar or modal through
 * ShowExceptionNotification, a redirect to login for 401, nothing at all for some codes, or a
 * logged error and false for codes it does not list. The silent flag only suppresses notifications
 * for 400, 409, 429, 403 and 408, so 524 and other 5xx codes are shown regardless.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.API;

using UI.API.Clients.Exceptions;
using UI.Blazor.Client.Web.Common.Modals.APIErrorModal;
using UI.Blazor.Components.Services.Modal.Abstractions;
using UI.Blazor.Components.Services.Modal.Configuration;
using UI.Blazor.Components.Services.Snackbar;
using UI.API.Clients.Abstractions;
using Infrastructure.Analytics.Abstractions;
using Infrastructure.Analytics.Events;
using Infrastructure.Monitoring.Abstractions;
using System.Net;
using DorvoVan.UI.Infrastructure.Security.Extensions;

public class CommonErrorHandler(
    NavigationManager navigationManager,
    ISnackbarService snackbarService,
    IModalService modalService,
    ILogger<CommonErrorHandler> logger,
    IErrorEventProcessor errorEventProcessor,
    IAnalytics analytics) : IApiRequestErrorHandler
{
    private const string GenericErrorMessage = "There was an error making this request. Please refresh the page to try again.";
    private const string GenericTimeoutMessage = "The request timed out";
    private const string GenericNotAuthorizedMessage = "You don't have access to perform this action";

    /// <summary>
    /// Returns true whenever the status code is one it lists, even when nothing is shown. Only the
    /// default branch returns false, which leaves the caller to deal with the exception.
    /// </summary>
    public async ValueTask<bool> TryHandleError(ApiException ex, bool silent = false)
    {
        // Always add this event data for context when an unhandled error is logged to Sentry
        errorEventProcessor.ApplyEventData(ex, GetExtras(ex));

        // track API error
        analytics.Track(new ApiErrorEvent { ErrorCode = ex.StatusCode, Service = ex.GetService() });

        // A null localized message falls back to the generic text. The 403 and 524 cases ignore
        // this value and use their own fixed messages.
        string errorMessage = ex.GetLocalizedMessage() ?? GenericErrorMessage;

        switch (ex.StatusCode)
        {
            case (int)HttpStatusCode.BadRequest:
            case (int)HttpStatusCode.Conflict:
            case (int)HttpStatusCode.TooManyRequests:
                if (!silent)
                {
                    await ShowExceptionNotification(ex, errorMessage, true);
                }

                break;

            // The redirect runs even when silent is true.
            case (int)HttpStatusCode.Unauthorized:
                // in this case, we force the user to the login page
                navigationManager.Login();
                break;

            case (int)HttpStatusCode.Forbidden:
                if (!silent)
                {
                    await ShowExceptionNotification(ex, GenericNotAuthorizedMessage, true);
                }

                break;

            case (int)HttpStatusCode.RequestTimeout:
                if (!silent)
                {
                    await ShowExceptionNotification(ex, errorMessage);
                }

                break;

            // These codes count as handled without any notification or log entry.
            case (int)HttpStatusCode.PaymentRequired:
            case (int)HttpStatusCode.NotFound:
            // 499 => Client Closed Request
            // This is a nonstandard status code introduced by nginx for the case when a client closes the connection while nginx is processing the request.
            case 499:
                break;

            // 524 => A timeout occurred
            case 524:
                await ShowExceptionNotification(ex, GenericTimeoutMessage, true);
                break;

            // Because the 524 case comes first, this range covers every other status from 500 to
            // 599. For example, a 503 with no localized message shows the generic error text.
            case >= 500 and < 600:
                await ShowExceptionNotification(ex, errorMessage);
                break;

            // All other
            default:
                // Unlisted codes such as 418 are only logged here and never reach
                // ShowExceptionNotification.
                logger.LogError(ex, nameof(ApiException));
                return false;
        }

        return true;
    }

    /// <summary>
    /// Logs every error it is asked to show. It then uses a snackbar when forced or when any modal
    /// is already open, and otherwise opens the error modal, so an error arriving while a dialog is
    /// up does not add a second modal.
    /// </summary>
    private async Task ShowExceptionNotification(ApiException ex, string message, bool forceSnackbarNotification = false)
    {
        logger.LogError(ex, nameof(ApiException));

        if (forceSnackbarNotification || modalService.ModalReferenceCount > 0)
        {
            snackbarService.Add(message, UI.Common.Enums.DisplayType.Danger);
        }
        else
        {
            var options = new ModalOptions { Width = "w-2/3 lg:w-1/3 2xl:w-1/4" }; // Required without tailwind configs added
            await modalService.Show<APIErrorModal, APIErrorModalParams, bool>(
                new APIErrorModalParams { Title = "Something Went Wrong", Message = message }, options);
        }
    }

    /// <summary>
    /// The status code is always present. Request path and content are added only when non-null, so
    /// an exception without a request URI or content yields a single entry.
    /// </summary>
    private static Dictionary<UI.Common.Enums.LogEventDataLabel, string> GetExtras(ApiException ex)
    {
        var extras = new Dictionary<UI.Common.Enums.LogEventDataLabel, string>
        {
            { UI.Common.Enums.LogEventDataLabel.ErrorCode, ex.StatusCode.ToString() },
        };

        if (ex.RequestUri?.OriginalString != null)
        {
            extras.TryAdd(UI.Common.Enums.LogEventDataLabel.RequestPath, ex.RequestUri.OriginalString);
        }

        if (ex.RequestContent != null)
        {
            extras.TryAdd(UI.Common.Enums.LogEventDataLabel.RequestContent, ex.RequestContent);
        }

        return extras;
    }
}
