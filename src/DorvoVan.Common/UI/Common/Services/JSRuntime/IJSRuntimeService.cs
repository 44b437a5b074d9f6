using DorvoVan.UI.Common.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Common.Services.JSRuntime;

/// <summary>
/// The JS runtime plus the browser helpers of wwwroot/js/jsRuntimeService.js. Calls that return
/// a tuple give false as second value when the browser call failed.
/// </summary>
public interface IJSRuntimeService : IJSRuntime
{
    Task CopyToClipboard(string text);

    Task<(DOMRect? DomRect, bool Success)> GetBoundingClientRect(ElementReference element);

    /// <summary>
    /// Scrolls the element with the given id into view.
    /// </summary>
    Task ScrollIntoView(string elementId, bool smooth = false);

    /// <summary>
    /// Scrolls a scroll container back to its top.
    /// </summary>
    Task ScrollToTop(ElementReference element);

    Task ScrollToTop(string elementId);

    /// <summary>
    /// Saves the stream as a file download; false when the browser refused.
    /// </summary>
    Task<bool> DownloadFileFromStream(string fileName, DotNetStreamReference streamReference);

    /// <summary>
    /// The browser's IANA time zone, e.g. "Europe/Berlin".
    /// </summary>
    Task<(string? TimeZone, bool Success)> GetUserTimeZone();

    Task SetIntercomVisibility(bool visible);

    Task SetIntercomSpace(string space);

    /// <summary>
    /// Calls <paramref name="methodName"/> with the SwipeDirection when a touch swipe of at least
    /// <paramref name="threshold"/> pixels ends on the element.
    /// </summary>
    Task AddSwipeEventListener<T>(ElementReference? element, DotNetObjectReference<T> dotNetObjectReference,
        string methodName, int threshold = 50) where T : class;

    /// <summary>
    /// Calls <paramref name="methodName"/> with the reference itself on every browser back/forward
    /// navigation.
    /// </summary>
    Task AddPopStateEventListener<T>(DotNetObjectReference<T> dotNetObjectReference, string methodName)
        where T : class;

    /// <summary>
    /// Invokes the function, trying again up to <paramref name="retries"/> times after a JS error,
    /// <paramref name="delayMilliseconds"/> apart.
    /// </summary>
    Task<(TValue? Result, bool Success)> InvokeAsyncWithRetry<TValue>(string identifier, int retries,
        int delayMilliseconds, CancellationToken cancellationToken, params object?[]? args);

    Task<bool> InvokeVoidAsyncWithRetry(string identifier, int retries = 3, int delayMilliseconds = 500,
        CancellationToken cancellationToken = default, params object?[]? args);

    /// <summary>
    /// Opens the URL in the given browsing context, e.g. "_blank" or "_self".
    /// </summary>
    Task OpenLink(string url, string target);

    /// <summary>
    /// Opens the URL in a popup window kept under <paramref name="name"/>; false when the
    /// browser blocked it.
    /// </summary>
    Task<bool> OpenWindow(string name, string url);

    /// <summary>
    /// Closes the popup opened under <paramref name="name"/>, if it is still open.
    /// </summary>
    Task CloseWindow(string? name);

    Task<(bool CanShare, bool Success)> CanShareOnSocialMedia(string title, string text, string url);

    /// <summary>
    /// Opens the device's share sheet; false when sharing failed or was dismissed.
    /// </summary>
    Task<bool> ShareOnSocialMedia(string title, string text, string url);

    /// <summary>
    /// Asks the browser wallet for its account; the result is the JSON text
    /// {"address": ..., "error": ...}.
    /// </summary>
    Task<(string? ResultJson, bool Success)> GetWalletAddress(string walletId);
}
