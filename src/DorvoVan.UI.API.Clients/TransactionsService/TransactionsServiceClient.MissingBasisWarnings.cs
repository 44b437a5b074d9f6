/*
 * Sends calls to a transactions service over HTTP: one removes all transactions of an individual
 * with a DELETE, another starts a bulk delete with a POST carrying a JSON command and returns the
 * operation record the server accepts, and two overloads pass on the class-wide cancellation
 * token. Each request method builds a relative URL, lets PrepareRequest adjust the request and
 * builder, sends with the shared _httpClient, then gathers response and content headers into one
 * dictionary that every result or exception carries. Status codes are then mapped: the expected
 * success code returns, 400, 500, 401 and 403 are read as ErrorModel and thrown as a typed
 * ApiException, and any other code is thrown with the raw body text. Shared state comes from
 * _httpClient, the lazily built serializer settings in _settings and _cancellationTokenSource.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{
    public partial class TransactionsServiceClient : System.IDisposable
    {
        /// <returns>No content</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task DeleteTransactionsAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
        {
            // The path is relative, and the GUID is formatted with the invariant culture and
            // percent-escaped before it is inserted, so a given individual always yields
            // "individuals/{guid}/transactions" whatever the thread culture is.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions");

            var client_ = _httpClient;
            // The flag is never set to true in this method, so the finally block below leaves the
            // shared _httpClient open for other calls.
            var disposeClient_ = false;
            try
            {
                // The request is disposed when the using block ends, which comes after every
                // exception has been built, so reading request_.Content for the exception is still
                // possible.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // This DELETE sends no body and sets no Accept header, so the request-body
                    // argument of every exception below evaluates to null.
                    request_.Method = new System.Net.Http.HttpMethod("DELETE");
                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ ends up in the final URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets a relative path pass; HttpClient then resolves it
                    // against its BaseAddress when sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // ResponseHeadersRead completes once headers arrive, so the body is only
                    // downloaded in the branches below that read it; the 204 path never touches
                    // it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Nothing here hands the response to the caller, so this stays true and the
                    // finally block disposes the response on every path, success or throw.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are copied first and content headers are written with
                        // the indexer afterwards, so if both carry the same name the content
                        // header's value wins.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Casting to int lets codes with no named HttpStatusCode member fall
                        // through to the final branch instead of failing a comparison.
                        var status_ = (int)response_.StatusCode;
                        // 204 is the only success code; the method returns without reading the
                        // body.
                        if (status_ == 204)
                        {
                            return;
                        }
                        // For 400 the body is deserialized as ErrorModel; when that yields null,
                        // for example an empty body, an untyped ApiException with the raw text is
                        // thrown instead of the typed one.
                        if (status_ == 400)
                        {
                            var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Each branch throws, so the order of the 400, 500, 401 and 403 checks
                            // does not change which exception a code produces.
                            if (status_ == 500)
                            {
                                var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                // 401 follows the same read-then-throw pattern, with
                                // "Unauthorized" as the message of the typed exception.
                                if (status_ == 401)
                                {
                                    var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    // 403 is the last code given a typed ErrorModel exception.
                                    if (status_ == 403)
                                    {
                                        var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                        if (objectResponse_.Object == null)
                                        {
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    else
                                    {
                                        // Any other status, including 200 or other 2xx codes,
                                        // counts as unexpected; the body is read as plain text, or
                                        // left null when there is no content, and put in the
                                        // exception.
                                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Disposing here also releases the connection stream left open by
                        // ResponseHeadersRead.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Skipped because disposeClient_ is false, so the client outlives this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<LedgerUpdateOperation> StartDeleteTransactionsOperationAsync(System.Guid individualId, DeleteTransactionsCommand body)
        {
            // This overload takes no token and uses the class's own _cancellationTokenSource, so
            // the request is cancelled only if that source is cancelled.
            return StartDeleteTransactionsOperationAsync(individualId, body, _cancellationTokenSource.Token);
        }

        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<LedgerUpdateOperation> StartDeleteTransactionsOperationAsync(System.Guid individualId, DeleteTransactionsCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // Same GUID formatting as the delete call, targeting
            // "individuals/{guid}/transactions/bulk-delete-async".
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions/bulk-delete-async");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The command is serialized with the settings held in _settings; a null body
                    // becomes the JSON literal null rather than an empty request.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    // StringContent defaults to a text/plain type with charset, so the type is
                    // replaced with application/json, with no charset parameter.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    // The request asks for text/plain, yet the 202 response below is still parsed
                    // as a LedgerUpdateOperation object.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // Headers-only completion again; the body is read only by
                    // ReadObjectResponseAsync or the fallback branch.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Same header merge as in the delete call, with content headers
                        // overwriting response headers of the same name.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        var status_ = (int)response_.StatusCode;
                        // Only 202 Accepted is treated as success; a 200 or 201 from the server
                        // reaches the unexpected-status branch and throws.
                        if (status_ == 202)
                        {
                            // The returned operation record is what the caller receives; this
                            // method does not wait for the bulk delete itself to finish.
                            var objectResponse_ = await this.ReadObjectResponseAsync<LedgerUpdateOperation>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // A 202 whose body deserializes to null is an error, so callers
                                // never get a null result from this method.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        if (status_ == 400)
                        {
                            // Here the request content is a StringContent, so every exception
                            // below also carries the JSON command that was sent.
                            var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // 500 maps to a typed "Server Error" exception when the body parses as
                            // ErrorModel, otherwise to the untyped one.
                            if (status_ == 500)
                            {
                                var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                // 401 handling matches the delete call, with the request JSON
                                // attached.
                                if (status_ == 401)
                                {
                                    var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    // 403 is the last code with a typed exception; anything else
                                    // falls into the raw-text branch.
                                    if (status_ == 403)
                                    {
                                        var objectResponse_ = await this.ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                        if (objectResponse_.Object == null)
                                        {
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    else
                                    {
                                        // The response body is read as text here because no model
                                        // is expected for unknown codes.
                                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The response is disposed even after a successful 202, which is fine
                        // because the result object was already deserialized.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // As in the delete call, the shared client is kept open.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<GetMissingBasisWarningsResult> GetMissingBasisWarningsAsync(System.Guid individualId, string assetId)
        {
            // Passes assetId unchanged and uses the class-wide token, so the caller cannot cancel
            // this call independently.
            return GetMissingBasisWarningsAsync(individualId, assetId, _cancellationTokenSource.Token);
        }
    }
}
