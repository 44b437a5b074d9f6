/*
 * Sends report-settings requests for one individual over HTTP and turns each response status into
 * either a normal return or an exception. Each full method builds a relative URL around the
 * escaped individual id and lets PrepareRequest adjust the request and URL builder. It then sends
 * with the shared _httpClient and merges response and content headers into one dictionary before
 * branching on the status code. The success code returns without reading the body; listed error
 * codes read an ErrorModel and throw a typed ApiException; other codes throw an untyped one. The
 * overloads without a token fall back to _cancellationTokenSource.Token.
 */
using System.Text;

namespace DorvoVan.UI.API.Clients.ReportService;

public partial class ReportServiceClient : System.IDisposable
{
    /// <returns>OK</returns>
    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
    public virtual async System.Threading.Tasks.Task UpdateSafeHarborConfigurationAsync(System.Guid individualId, UpdateSafeHarborConfigurationCommand body, System.Threading.CancellationToken cancellationToken)
    {
        // The path comes out as individuals/{id}/report-settings/safe-harbor. EscapeDataString
        // keeps the id a single path segment. The URL is relative, so unless PrepareRequest makes
        // it absolute, HttpClient needs a BaseAddress or SendAsync will throw.
        var urlBuilder_ = new System.Text.StringBuilder();
        urlBuilder_.Append("individuals/");
        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
        urlBuilder_.Append("/report-settings/safe-harbor");

        // The client is the shared instance held by this class. disposeClient_ stays false, so the
        // finally block at the end never disposes it and later calls can keep using it.
        var client_ = _httpClient;
        var disposeClient_ = false;
        try
        {
            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                // The body is serialized with Newtonsoft using the lazily created _settings.
                // StringContent defaults to text/plain, so the next line replaces the content type
                // with application/json (without a charset parameter).
                var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                request_.Content = content_;
                request_.Method = new System.Net.Http.HttpMethod("PUT");
                // PrepareRequest runs before the builder is turned into a string. Any change it
                // makes to urlBuilder_ or the request therefore reaches the URI that is actually
                // sent; moving the ToString above this call would lose those changes.
                PrepareRequest(client_, request_, urlBuilder_);

                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                // ResponseHeadersRead lets SendAsync return as soon as headers arrive, leaving the
                // body unread on the connection. That is why the response must be disposed in the
                // finally below. The same cancellation token also governs the later body reads.
                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                // This flag is never cleared in this method, so the response is always disposed on
                // every exit path.
                var disposeResponse_ = true;
                try
                {
                    // Response headers and content headers are merged into one dictionary that is
                    // handed to every exception. A content header with the same name as a response
                    // header overwrites the earlier entry.
                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    // Casting to int lets codes that have no HttpStatusCode member still be
                    // compared numerically.
                    var status_ = (int)response_.StatusCode;
                    // Only 200 counts as success, and its body is ignored. A 204 or any other 2xx
                    // code falls through to the final else and throws as unexpected.
                    if (status_ == 200)
                    {
                        return;
                    }
                    else
                    if (status_ == 400)
                    {
                        // For 400 the body is read as an ErrorModel. When no object comes back, a
                        // plain ApiException with the raw text is thrown instead. Each exception
                        // also re-reads the request's StringContent, so it carries the JSON that
                        // was sent.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        // The typed exception carries both the raw response text and the parsed
                        // ErrorModel, so callers can catch ApiException<ErrorModel> to inspect the
                        // server's error details.
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 500)
                    {
                        // 500 follows the same two-step pattern as 400, differing only in the
                        // "Server Error" message.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 401)
                    {
                        // 401 is handled identically, with the message "Unauthorized".
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 403)
                    {
                        // 403 is handled identically, with the message "Forbidden".
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    {
                        // For any status not listed above, the body is kept as raw text, or null
                        // when there is no content. The code is embedded in the message; for
                        // example, a 404 yields "The HTTP status code of the response was not
                        // expected (404)."
                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                }
                finally
                {
                    // Releases the response and its connection whether the method returned or
                    // threw.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }
        finally
        {
            // This branch never runs here because the flag is fixed at false, which keeps the
            // shared client alive.
            if (disposeClient_)
                client_.Dispose();
        }
    }

    /// <summary>
    /// Generate Read Model Projections
    /// </summary>
    /// <returns>Accepted</returns>
    /// <param name="individualId">Individual's unique identifier</param>
    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
    public virtual System.Threading.Tasks.Task SyncProjectionsAsync(System.Guid individualId)
    {
        // Uses the class-wide token source. Cancelling that source cancels every call started
        // through the token-less overloads, not just this one.
        return SyncProjectionsAsync(individualId, _cancellationTokenSource.Token);
    }

    /// <summary>
    /// Generate Read Model Projections
    /// </summary>
    /// <returns>Accepted</returns>
    /// <param name="individualId">Individual's unique identifier</param>
    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
    public virtual async System.Threading.Tasks.Task SyncProjectionsAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
    {
        // The path comes out as individuals/{id}/sync-projections, with the id escaped the same
        // way as in the PUT above.
        var urlBuilder_ = new System.Text.StringBuilder();
        urlBuilder_.Append("individuals/");
        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
        urlBuilder_.Append("/sync-projections");

        var client_ = _httpClient;
        var disposeClient_ = false;
        try
        {
            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                // The POST carries an empty body labelled application/json with charset utf-8. No
                // command object is serialized for this endpoint.
                request_.Content = new System.Net.Http.StringContent(string.Empty, System.Text.Encoding.UTF8, "application/json");
                request_.Method = new System.Net.Http.HttpMethod("POST");
                // As in the PUT, PrepareRequest must run before the URL string is taken so its
                // edits to the builder take effect.
                PrepareRequest(client_, request_, urlBuilder_);

                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                // The headers-only completion option again makes the finally-block disposal
                // necessary to free the connection.
                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                var disposeResponse_ = true;
                try
                {
                    // Merges response and content headers for the exceptions below; content
                    // headers win on name clashes.
                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    // The status is compared as an integer, so 429 works even though older
                    // HttpStatusCode enums lack a named member for it.
                    var status_ = (int)response_.StatusCode;
                    // Only 202 is accepted here. A 200 or 204 from the server would reach the
                    // final else and throw as unexpected.
                    if (status_ == 202)
                    {
                        return;
                    }
                    else
                    if (status_ == 429)
                    {
                        // 429 is checked before the other errors but is handled the same way: it
                        // reads an ErrorModel and throws the typed exception with status 429, or a
                        // plain one if no object is returned.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Too Many Requests", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 400)
                    {
                        // 400 is handled as in the PUT, and the attached request text will be the
                        // empty string that was sent.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 500)
                    {
                        // 500 reads an ErrorModel and throws with the "Server Error" message.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 401)
                    {
                        // 401 reads an ErrorModel and throws with the "Unauthorized" message.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 403)
                    {
                        // 403 reads an ErrorModel and throws with the "Forbidden" message.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    {
                        // The fallback for all remaining codes keeps the raw body text. For
                        // example, a 200 here produces the message ending in "(200)."
                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                }
                finally
                {
                    // The response is disposed on every path because disposeResponse_ is never
                    // cleared.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }
        finally
        {
            // Never true in this method, so the shared _httpClient survives the call.
            if (disposeClient_)
                client_.Dispose();
        }
    }

    /// <summary>
    /// Get Cost Basis Chart Time Series
    /// </summary>
    /// <param name="individualId">Individual's unique identifier</param>
    /// <param name="chartTime">Chart time window</param>
    /// <returns>OK</returns>
    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
    public virtual System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, CostBasisTimeSeriesModel>> GetCostBasisTimeSeriesAsync(System.Guid individualId, TimeSeriesWindow? chartTime)
    {
        // Passes chartTime through unchanged, including null, to the overload that takes a token,
        // supplying the class-wide cancellation token. The result is a dictionary keyed by string
        // with one CostBasisTimeSeriesModel per key.
        return GetCostBasisTimeSeriesAsync(individualId, chartTime, _cancellationTokenSource.Token);
    }
}
