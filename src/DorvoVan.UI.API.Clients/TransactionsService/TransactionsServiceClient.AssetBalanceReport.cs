/*
 * Exposes asset-balance endpoints of a remote transactions service as typed async methods over the
 * class's shared HttpClient. Each call builds a relative URL from escaped path segments, hands the
 * request and URL builder to PrepareRequest, sends the request, and merges response and content
 * headers into one dictionary. A 200 status is deserialized into the result type. A 400, 401, 403
 * or 500 is deserialized into ErrorModel and thrown as ApiException<ErrorModel>, and any other
 * status throws a plain ApiException carrying the raw body. Overloads without a token fall back to
 * _cancellationTokenSource.Token, so cancelling that source stops every such call.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.API.Clients.TransactionsService {
    public partial class TransactionsServiceClient : System.IDisposable {

    /// <returns>OK</returns>
    /// <exception cref="ApiException">A server side error occurred.</exception>
    public virtual async System.Threading.Tasks.Task<GetMinSourceAssetBalanceResult> GetMinSourceAssetBalanceAsync(System.Guid individualId, string assetId, System.Threading.CancellationToken cancellationToken)
    {
        // Only assetId is checked because individualId is a Guid value type and cannot be null; a
        // null assetId fails here before any request is sent.
        if (assetId == null)
            throw new System.ArgumentNullException("assetId");

        // The path comes out as "individuals/{individualId}/assets/{assetId}/min-source-balance".
        // EscapeDataString keeps each value inside one segment: an assetId of "a/b" is sent as
        // "a%2Fb" rather than adding a path level.
        var urlBuilder_ = new System.Text.StringBuilder();
        urlBuilder_.Append("individuals/");
        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
        urlBuilder_.Append("/assets/");
        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture)));
        urlBuilder_.Append("/min-source-balance");

        // disposeClient_ is never set to true in this method, so the finally block leaves the
        // shared client open for later calls; the instance, not this call, owns its lifetime.
        var client_ = _httpClient;
        var disposeClient_ = false;
        try
        {
            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                // A GET with no content, so request_.Content stays null and any exception built
                // below records a null request body.
                request_.Method = new System.Net.Http.HttpMethod("GET");
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                // PrepareRequest runs before the builder is turned into a string, so anything it
                // appends to or changes in urlBuilder_ ends up in the final request URI.
                PrepareRequest(client_, request_, urlBuilder_);

                var url_ = urlBuilder_.ToString();
                // RelativeOrAbsolute accepts the relative path built above; HttpClient resolves a
                // relative URI against its BaseAddress when sending.
                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                // ResponseHeadersRead makes SendAsync return once headers arrive, leaving the body
                // unread, so the response must stay undisposed until a branch below has read it.
                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                // Stays true throughout, so the finally block always disposes the response, on
                // success and on every thrown exception alike.
                var disposeResponse_ = true;
                try
                {
                    // Response headers seed the dictionary; content headers are written with the
                    // indexer rather than Add, so a key present in both sets overwrites the first
                    // value instead of throwing a duplicate-key error.
                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    // The status is compared as a plain int, so codes with no HttpStatusCode name
                    // still reach the final else branch.
                    var status_ = (int)response_.StatusCode;
                    if (status_ == 200)
                    {
                        // ReadObjectResponseAsync yields both the parsed Object and the Text it
                        // read; a 200 whose body parses to null is treated as a failure, not
                        // returned.
                        var objectResponse_ = await ReadObjectResponseAsync<GetMinSourceAssetBalanceResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            // The exception carries the status, the response text, the merged
                            // headers, and the request URI and headers, so callers can diagnose
                            // the call without having logged it.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        return objectResponse_.Object;
                    }
                    else
                    if (status_ == 400)
                    {
                        // Even on an error status the body is parsed as ErrorModel; if that yields
                        // null, the caller gets the generic ApiException below instead of the
                        // typed one.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        // The typed exception holds the parsed ErrorModel, so callers can catch
                        // ApiException<ErrorModel> and read the server's error details; the 500,
                        // 401 and 403 branches follow the same pattern with their own messages.
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 500)
                    {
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
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    {
                        // Any other status, such as 404, has its body read as raw text (null when
                        // there is no content), and the code is put into the message, giving "The
                        // HTTP status code of the response was not expected (404)."
                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                }
                finally
                {
                    // Runs after the return or throw above, so the response is released only after
                    // its body has been read.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }
        finally
        {
            // Never true here, so this finally block leaves the shared client open.
            if (disposeClient_)
                client_.Dispose();
        }
    }

    /// <returns>OK</returns>
    /// <exception cref="ApiException">A server side error occurred.</exception>
    public virtual System.Threading.Tasks.Task<GetAssetBalanceEntriesResult> GetAssetBalanceReportEntriesAsync(System.Guid individualId, GetAssetBalanceEntriesQuery body)
    {
        // Convenience overload that ties the call to the instance-wide cancellation source instead
        // of a caller-supplied token.
        return GetAssetBalanceReportEntriesAsync(individualId, body, _cancellationTokenSource.Token);
    }

    /// <returns>OK</returns>
    /// <exception cref="ApiException">A server side error occurred.</exception>
    public virtual async System.Threading.Tasks.Task<GetAssetBalanceEntriesResult> GetAssetBalanceReportEntriesAsync(System.Guid individualId, GetAssetBalanceEntriesQuery body, System.Threading.CancellationToken cancellationToken)
    {
        // Builds "individuals/{individualId}/balances/balance-report-entries"; unlike the
        // min-source-balance call, the query travels in the POST body rather than in the path.
        var urlBuilder_ = new System.Text.StringBuilder();
        urlBuilder_.Append("individuals/");
        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
        urlBuilder_.Append("/balances/balance-report-entries");

        var client_ = _httpClient;
        var disposeClient_ = false;
        try
        {
            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                // The query object is serialized with the serializer settings held in _settings
                // before the request is sent, so the JSON matches the conventions the rest of the
                // class uses.
                var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                // The content type is set explicitly to application/json after the StringContent
                // is created, replacing the type StringContent assigns by default.
                var content_ = new System.Net.Http.StringContent(json_);
                content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                request_.Content = content_;
                request_.Method = new System.Net.Http.HttpMethod("POST");
                // The Accept header asks for text/plain even though the request body is JSON; the
                // response is still parsed through ReadObjectResponseAsync in the 200 branch.
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                PrepareRequest(client_, request_, urlBuilder_);

                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                // Sent the same way as the GET call: headers first, body read later inside the
                // status branches while the response is still undisposed.
                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                var disposeResponse_ = true;
                try
                {
                    // Merges content headers over response headers so a key present in both keeps
                    // the content-header value.
                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    var status_ = (int)response_.StatusCode;
                    if (status_ == 200)
                    {
                        // A successful status must yield a non-null GetAssetBalanceEntriesResult;
                        // a body that parses to null falls through to the exception below.
                        var objectResponse_ = await ReadObjectResponseAsync<GetAssetBalanceEntriesResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            // Here request_.Content is the StringContent built above, so the
                            // exception also records the serialized JSON query, letting a caller
                            // see exactly what was posted.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        return objectResponse_.Object;
                    }
                    else
                    if (status_ == 400)
                    {
                        // Error statuses mirror the GET method: ErrorModel parsing, a generic
                        // exception when it parses to null, and a typed exception otherwise.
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
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    {
                        // Unlisted statuses keep the raw body text, or null when the response has
                        // no content, inside the exception.
                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                }
                finally
                {
                    // Always disposes the response once a branch has returned or thrown.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }
        finally
        {
            if (disposeClient_)
                client_.Dispose();
        }
    }

    /// <returns>OK</returns>
    /// <exception cref="ApiException">A server side error occurred.</exception>
    public virtual System.Threading.Tasks.Task<AssetBalanceSummary> GetAssetBalanceSummaryAsync(System.Guid individualId, string assetId, System.Guid? platformAccountId)
    {
        // Forwards to the token-taking overload with the instance-wide token; platformAccountId is
        // nullable and is passed through unchanged, so a null value is left for that overload to
        // handle.
        return GetAssetBalanceSummaryAsync(individualId, assetId, platformAccountId, _cancellationTokenSource.Token);
    }
    }
}
