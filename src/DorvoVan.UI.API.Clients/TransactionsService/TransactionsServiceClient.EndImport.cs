/*
 * Calls an HTTP API for import tokens that belong to an individual: one method reads a token, one
 * ends an import, and one forwards a request for import features. Each full method builds a
 * relative URL from escaped path segments and query values, hands the request to PrepareRequest,
 * sends it through the shared _httpClient, and then maps the status code to either a deserialized
 * ImportToken or a thrown ApiException. The convenience overloads add only
 * _cancellationTokenSource.Token and pass everything else through unchanged. No state is written
 * here; the client and the token source are only read.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{
    public partial class TransactionsServiceClient : System.IDisposable
    {
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException"></exception>
        public virtual async System.Threading.Tasks.Task<ImportToken?> GetImportTokenAsync(System.Guid individualId, System.Guid importTokenId, System.Threading.CancellationToken cancellationToken)
        {
            // The URL starts relative (no leading slash), so the final Uri is built with
            // RelativeOrAbsolute and resolves against whatever base the client has. Both Guids go
            // through ConvertToString with the invariant culture and are then escaped, so each one
            // forms exactly one path segment.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/import-tokens/").Append(System.Uri.EscapeDataString(ConvertToString(importTokenId, System.Globalization.CultureInfo.InvariantCulture)));

            // disposeClient_ is never set to true here, so the finally block below leaves the
            // shared _httpClient open after every call.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message is disposed when this block ends, which is after the
                // response has been fully read or an exception has captured its headers and URI.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // A GET with no body: request_.Content stays null, so each exception below
                    // passes null as the request body, because the StringContent check fails.
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ ends up in the URL that is sent.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead makes SendAsync return as soon as the headers arrive.
                    // The body is still unread at that point, so the response must stay undisposed
                    // until ReadObjectResponseAsync or ReadAsStringAsync below has consumed it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // disposeResponse_ stays true on every path, so the finally block disposes the
                    // response whether the method returns or throws.
                    bool disposeResponse_ = true;
                    try
                    {
                        // Collects the response headers and then the content headers into one
                        // dictionary. If a key appears in both, the content header value
                        // overwrites the response header value. This map is attached to every
                        // exception thrown below.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Only 200 counts as success. Any other 2xx code, such as 204, falls
                        // through to the final else and is reported as an unexpected status.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 with a body that deserializes to null is treated as an error.
                            // So when the method returns, the ImportToken is never null, even
                            // though the return type allows it.
                            var objectResponse_ = await ReadObjectResponseAsync<ImportToken>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Each error branch (400, 500, 401 and 403) first tries to read an
                            // ErrorModel. If the body gives null, the untyped ApiException is
                            // thrown with the raw text. Otherwise ApiException<ErrorModel> is
                            // thrown with the parsed model, the status and a fixed message.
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
                            // For statuses with no branch of their own, the body is read as plain
                            // text (null if there is no content) and put into the exception
                            // together with the numeric status in the message, for example
                            // "(404)".
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Because disposeClient_ is false, this never disposes the client. It only matters
                // if the flag is ever set to true above.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException"></exception>
        public virtual System.Threading.Tasks.Task<ImportToken?> EndImportAsync(System.Guid individualId, System.Guid importTokenId, EndImportReason endImportReason, int? importTokenVersion = null)
        {
            // Forwards to the full overload using the token of the class's
            // _cancellationTokenSource instead of a caller-supplied one. Cancelling that source
            // therefore cancels every call made through these short overloads.
            return EndImportAsync(individualId, importTokenId, endImportReason, importTokenVersion, _cancellationTokenSource.Token);
        }

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException"></exception>
        public virtual async System.Threading.Tasks.Task<ImportToken?> EndImportAsync(System.Guid individualId, System.Guid importTokenId, EndImportReason endImportReason, int? importTokenVersion, System.Threading.CancellationToken cancellationToken)
        {
            // Builds the same path as GetImportTokenAsync, then a query string. Each parameter is
            // appended as name=value& and the last '&' is trimmed afterwards.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/import-tokens/").Append(System.Uri.EscapeDataString(ConvertToString(importTokenId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append('?');
            // endImportReason is always added, so the query always holds at least one pair, and
            // the trim below always removes an '&', never the '?'.
            urlBuilder_.Append(System.Uri.EscapeDataString("endImportReason")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(endImportReason, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            // importTokenVersion is optional. With null, the URL is
            // individuals/{id}/import-tokens/{tokenId}?endImportReason=<reason>&, which becomes
            // ...?endImportReason=<reason> after the trim. With 3, it is
            // ...?endImportReason=<reason>&importTokenVersion=3& and then
            // ...&importTokenVersion=3.
            if (importTokenVersion != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("importTokenVersion")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(importTokenVersion, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Removes the single trailing '&' left by the last appended pair. If this line is
            // dropped or moved before the optional pair, the URL ends in a stray separator or
            // loses its last character.
            urlBuilder_.Length--;

            // As in the GET method, the shared client is used and disposeClient_ stays false, so
            // the client outlives the call.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The PATCH carries an empty UTF-8 text/plain body instead of no body. Because
                    // it is a StringContent, every exception below reads it back (an empty string)
                    // as the request body, unlike the GET, which passes null.
                    request_.Content = new System.Net.Http.StringContent(string.Empty, System.Text.Encoding.UTF8, "text/plain");
                    // PATCH with all inputs in the path and query; the body adds no data.
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // As before, PrepareRequest sees the builder after the query has been trimmed
                    // and before it is read, so its changes are part of the final URL.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion here too, so the body is read later inside the try
                    // and the response is disposed only in the finally block.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    bool disposeResponse_ = true;
                    try
                    {
                        // Same merge as in the GET path: content headers override response headers
                        // with the same name, and the combined map goes into any exception.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status dispatch matches GetImportTokenAsync: only 200 returns, and
                        // it returns the updated ImportToken read from the body.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 whose body gives a null ImportToken throws instead of
                            // returning null, so callers that get a value can rely on it being
                            // non-null.
                            var objectResponse_ = await ReadObjectResponseAsync<ImportToken>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The 400, 500, 401 and 403 branches all follow one pattern: parse an
                            // ErrorModel, throw the untyped ApiException if it is null, and
                            // otherwise throw ApiException<ErrorModel> with a matching fixed
                            // message. The order of the checks has no effect, since each code is
                            // tested for equality.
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
                            // Any other status, including non-200 success codes, ends here. The
                            // raw body text, or null when there is no content, is kept in the
                            // exception so the caller can inspect what the server sent.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Runs after the body has been consumed or captured by the exception, so
                        // disposing here never cuts off a pending read inside this method.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true in this method, so the shared client is not disposed here.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException"></exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ImportFeature>?> GetImportFeaturesAsync(System.Guid individualId, System.Guid importTokenId)
        {
            // Forwards to the overload that takes a cancellation token, supplying
            // _cancellationTokenSource.Token. Cancelling that shared source stops this call as
            // well as the other token-less overloads.
            return GetImportFeaturesAsync(individualId, importTokenId, _cancellationTokenSource.Token);
        }
    }
}
