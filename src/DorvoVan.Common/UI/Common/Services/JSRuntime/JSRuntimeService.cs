/*
 * Wraps the Blazor JS runtime so components can reach the helper functions of jsRuntimeService.js
 * through typed methods. Each helper goes through TryInvokeVoid or TryInvoke, which prefix the
 * function name, catch a JSException, log it as a warning and return false instead of throwing.
 * The two InvokeAsync methods pass calls straight to the wrapped runtime, so no error is caught
 * there. InvokeAsyncWithRetry calls the identifier as given, without the prefix, and repeats it
 * after a delay; InvokeVoidAsyncWithRetry reuses it.
 */
using DorvoVan.UI.Common.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Common.Services.JSRuntime;

public class JSRuntimeService : IJSRuntimeService
{
    /// <summary>
    /// Put in front of every helper name by TryInvoke and TryInvokeVoid, so "copyToClipboard"
    /// becomes "jsRuntimeService.copyToClipboard"; the retry methods do not add it.
    /// </summary>
    private const string Prefix = "jsRuntimeService.";

    private readonly IJSRuntime _jsRuntime;
    private readonly ILogger<JSRuntimeService> _logger;

    public JSRuntimeService(IJSRuntime jsRuntime, ILogger<JSRuntimeService> logger)
    {
        _jsRuntime = jsRuntime;
        _logger = logger;
    }

    public ValueTask<TValue> InvokeAsync<TValue>(string identifier, object?[]? args)
        => _jsRuntime.InvokeAsync<TValue>(identifier, args);

    public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object?[]? args)
        => _jsRuntime.InvokeAsync<TValue>(identifier, cancellationToken, args);

    /// <summary>
    /// The Task&lt;bool&gt; from TryInvokeVoid comes back as a plain Task here and in the other
    /// Task-returning helpers, so callers cannot see a failure; only the warning log records it.
    /// </summary>
    public Task CopyToClipboard(string text) => TryInvokeVoid("copyToClipboard", text);

    public async Task<(DOMRect? DomRect, bool Success)> GetBoundingClientRect(ElementReference element)
        => await TryInvoke<DOMRect?>("getBoundingClientRect", element);

    public Task ScrollIntoView(string elementId, bool smooth = false)
        => TryInvokeVoid("scrollIntoView", elementId, smooth);

    public Task ScrollToTop(ElementReference element) => TryInvokeVoid("scrollToTop", element);

    public Task ScrollToTop(string elementId) => TryInvokeVoid("scrollToTopById", elementId);

    public Task<bool> DownloadFileFromStream(string fileName, DotNetStreamReference streamReference)
        => TryInvokeVoid("downloadFileFromStream", fileName, streamReference);

    public async Task<(string? TimeZone, bool Success)> GetUserTimeZone()
        => await TryInvoke<string?>("getUserTimeZone");

    public Task SetIntercomVisibility(bool visible) => TryInvokeVoid("setIntercomVisibility", visible);

    public Task SetIntercomSpace(string space) => TryInvokeVoid("setIntercomSpace", space);

    public Task AddSwipeEventListener<T>(ElementReference? element, DotNetObjectReference<T> dotNetObjectReference,
        string methodName, int threshold = 50) where T : class
        => TryInvokeVoid("addSwipeEventListener", element, dotNetObjectReference, methodName, threshold);

    public Task AddPopStateEventListener<T>(DotNetObjectReference<T> dotNetObjectReference, string methodName)
        where T : class
        => TryInvokeVoid("addPopStateEventListener", dotNetObjectReference, methodName);

    public async Task<(TValue? Result, bool Success)> InvokeAsyncWithRetry<TValue>(string identifier, int retries,
        int delayMilliseconds, CancellationToken cancellationToken, params object?[]? args)
    {
        // The attempt count starts at 0, so retries = 3 allows up to four calls. Failures at
        // attempts 0 to 2 enter the first catch and wait. A failure at attempt 3 enters the second
        // catch and returns (default, false). With retries = 0 there is a single call. Only
        // JSException is caught.
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                return (await _jsRuntime.InvokeAsync<TValue>(identifier, cancellationToken, args), true);
            }
            catch (JSException e) when (attempt < retries)
            {
                _logger.LogDebug(e, "{Identifier} failed (attempt {Attempt}), trying again", identifier, attempt + 1);
            }
            catch (JSException e)
            {
                _logger.LogWarning(e, "{Identifier} failed after {Attempts} attempts", identifier, attempt + 1);
                return (default, false);
            }

            // This line is reached only after a retried failure. Cancelling the token during the
            // delay makes Task.Delay throw, so the loop ends with an exception rather than a false
            // result.
            await Task.Delay(delayMilliseconds, cancellationToken);
        }
    }

    public async Task<bool> InvokeVoidAsyncWithRetry(string identifier, int retries = 3, int delayMilliseconds = 500,
        CancellationToken cancellationToken = default, params object?[]? args)
        => (await InvokeAsyncWithRetry<Microsoft.JSInterop.Infrastructure.IJSVoidResult>(identifier, retries,
            delayMilliseconds, cancellationToken, args)).Success;

    public Task OpenLink(string url, string target) => TryInvokeVoid("openLink", url, target);

    public async Task<bool> OpenWindow(string name, string url)
    {
        var (opened, success) = await TryInvoke<bool>("openWindow", name, url);
        // The result is false both when the JS function itself returns false (for example, a
        // blocked popup) and when it throws.
        return success && opened;
    }

    public Task CloseWindow(string? name) => TryInvokeVoid("closeWindow", name);

    public async Task<(bool CanShare, bool Success)> CanShareOnSocialMedia(string title, string text, string url)
        => await TryInvoke<bool>("canShareOnSocialMedia", title, text, url);

    public async Task<bool> ShareOnSocialMedia(string title, string text, string url)
    {
        var (shared, success) = await TryInvoke<bool>("shareOnSocialMedia", title, text, url);
        return success && shared;
    }

    public async Task<(string? ResultJson, bool Success)> GetWalletAddress(string walletId)
        => await TryInvoke<string?>("getWalletAddress", walletId);

    /// <summary>
    /// Calls a function of jsRuntimeService.js; a JS error is logged and reported as false.
    /// </summary>
    private async Task<bool> TryInvokeVoid(string function, params object?[] args)
    {
        try
        {
            await _jsRuntime.InvokeVoidAsync(Prefix + function, args);
            return true;
        }
        catch (JSException e)
        {
            _logger.LogWarning(e, "{Function} failed", function);
            return false;
        }
    }

    private async Task<(TValue? Result, bool Success)> TryInvoke<TValue>(string function, params object?[] args)
    {
        try
        {
            // On failure the value is default: null for DOMRect or string, false for bool. Callers
            // must therefore check Success before using it.
            return (await _jsRuntime.InvokeAsync<TValue>(Prefix + function, args), true);
        }
        catch (JSException e)
        {
            _logger.LogWarning(e, "{Function} failed", function);
            return (default, false);
        }
    }
}
