/*
 * Sends edit and delete requests for an individual's transactions over HTTP, and turns each
 * response into a result or an ApiException. Each call builds a relative path from the escaped
 * identifiers and lets PrepareRequest adjust the request and the builder. It then sends through
 * the shared _httpClient, reading only the headers before branching on the status code. A PUT
 * returns the deserialized Transaction and a DELETE returns nothing on 204. Bodies of 400, 401,
 * 403 and 500 responses are parsed as ErrorModel and thrown in ApiException<ErrorModel>, while any
 * other status throws a plain ApiException with the raw body.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{
    #pragma warning disable 8073
    #pragma warning disable 3016
    #pragma warning disable 8603
    #pragma warning disable 8602
    #pragma warning disable 8625
    #pragma warning disable 8604
    #pragma warning disable 8765
    #pragma warning disable 1591

    public partial class TransactionsServiceClient : System.IDisposable
    {
        /// <param name="individualId">The unique identifier of the individual.</param>
        /// <param name="transactionId">The unique identifier of the transaction.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Transaction> EditTransactionAsync(System.Guid individualId, long transactionId, EditTransactionCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // The path is built without a leading slash, e.g. an individual id and transaction 42
            // give "individuals/<id>/transactions/42". As a relative URI it is resolved by
            // HttpClient against its BaseAddress, unless PrepareRequest rewrites the builder
            // first.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Each identifier is converted with the invariant culture and then percent-escaped, so
            // no character in its text can open a new path segment or a query string.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(transactionId, System.Globalization.CultureInfo.InvariantCulture)));

            // The shared _httpClient is reused. disposeClient_ stays false in this method, so the
            // outer finally leaves the client alive for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The using block disposes the request message, and its content with it, once the
                // response has been handled or an exception has been thrown.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The body is serialized with the Newtonsoft settings held in _settings. A
                    // null body becomes the JSON text null rather than raising an error here.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    // StringContent defaults to a text/plain content type, so it is replaced here
                    // to mark the payload as JSON.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("PUT");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the URL is read from the builder, so any change
                    // it makes to urlBuilder_ reaches the request URI. Moving the ToString call
                    // above it would lose those changes.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above. HttpClient
                    // combines it with its BaseAddress when sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // With ResponseHeadersRead, SendAsync completes as soon as the headers arrive
                    // and leaves the body stream open for the readers below. The cancellationToken
                    // aborts the send.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // The response stays undisposed until the finally block, so the body can still
                    // be read in every branch, including the ones that throw.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response and content headers are merged into one dictionary that goes to
                        // the reader and to every exception. A content header with the same name
                        // as a response header replaces it.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as an integer: each expected code has its own
                        // branch, and anything else falls to the final else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The result of ReadObjectResponseAsync carries both Object and Text.
                            // Text is what the exceptions below attach alongside the headers.
                            var objectResponse_ = await ReadObjectResponseAsync<Transaction>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body yields no object is treated as a failure instead of
                            // returning null, so a Transaction returned from this method is never
                            // null.
                            if (objectResponse_.Object == null)
                            {
                                // When the request content is StringContent, as the JSON body here
                                // is, its text is read back and attached to the exception together
                                // with the request URI and headers.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // A 400 body is parsed as ErrorModel. The same parse-then-throw steps
                            // repeat for 500, 401 and 403, differing only in the message text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Reaching this throw means an ErrorModel was parsed, so it travels
                            // inside ApiException<ErrorModel> for callers to inspect. A null model
                            // takes the plain ApiException above instead.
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
                            // Any other status, e.g. 404, reads the body as plain text without
                            // parsing. It throws with the message "The HTTP status code of the
                            // response was not expected (404).", and a null Content gives null
                            // data.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared in this method, so the response is
                        // disposed on every path once the branches finish.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // With disposeClient_ still false this does nothing, so _httpClient survives the
                // call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>Delete a transaction</summary>
        /// <param name="individualId">The unique identifier of the individual.</param>
        /// <param name="transactionId">The unique identifier of the transaction.</param>
        /// <returns>No Content</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task DeleteTransactionAsync(System.Guid individualId, long transactionId)
        {
            // Forwards to the token-taking overload with the token from _cancellationTokenSource.
            // Cancelling that source therefore cancels calls made through this overload.
            return DeleteTransactionAsync(individualId, transactionId, _cancellationTokenSource.Token);
        }

        /// <param name="individualId">The unique identifier of the individual.</param>
        /// <param name="transactionId">The unique identifier of the transaction.</param>
        /// <returns>No Content</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task DeleteTransactionAsync(System.Guid individualId, long transactionId, System.Threading.CancellationToken cancellationToken)
        {
            // Uses the same path as the edit call, so a delete targets the same address that the
            // PUT updates.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(transactionId, System.Globalization.CultureInfo.InvariantCulture)));

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // A DELETE here carries no content, so request_.Content stays null and every
                    // exception below receives null for the request body.
                    request_.Method = new System.Net.Http.HttpMethod("DELETE");

                    // As in the edit call, PrepareRequest sees the builder before its text is
                    // taken for the URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // Only the headers are awaited, and the 204 branch returns without reading the
                    // body at all.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // Only 204 counts as success. A 200 or any other 2xx status falls through
                        // to the final else and throws ApiException.
                        if (status_ == 204)
                        {
                            // The finally below still runs after this return, so a successful
                            // response is disposed too.
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error statuses follow the edit call: the body is parsed as
                            // ErrorModel, a null model gives a plain ApiException, and otherwise
                            // ApiException<ErrorModel> is thrown with a message per status.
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
                            // Unexpected codes, including 200 for this call, throw with the status
                            // number in the message and the unparsed body text as data.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is true on every path, so the response is released
                        // whether the call returned or threw.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is never set, so the shared client is left open here as well.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>Bulk classify/ungroup transactions</summary>
        /// <param name="individualId">The unique identifier of the individual.</param>
        /// <param name="body">The bulk classification request.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task BulkClassifyTransactionsAsync(System.Guid individualId, BulkClassifyTransactionsCommand body)
        {
            // Forwards to the overload that takes a CancellationToken, using the token from
            // _cancellationTokenSource. The individual id and the body are passed along unchanged.
            return BulkClassifyTransactionsAsync(individualId, body, _cancellationTokenSource.Token);
        }
    }
}
