/*
 * Adds three operations to the Transaction Service HTTP client: a POST search for day headers, a
 * GET for an individual's warning transactions, and a convenience overload for assets missing
 * prices. Each full request method builds a relative URL from the individual id and fills in an
 * HttpRequestMessage. It lets PrepareRequest adjust the request and URL builder, then sends
 * through the shared _httpClient. It merges response and content headers and maps the status code
 * either to a deserialized result or to a thrown ApiException. Overloads without a token forward
 * the class-wide _cancellationTokenSource token.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{

    /// <summary>
    /// Defines an endpoint for making HTTP requests to the Transaction Service.
    /// </summary>
    public partial class TransactionsServiceClient : System.IDisposable
    {
        /// <returns>
        /// The day summary search was successful and returned results.
        /// </returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">
        /// A server side error occurred.
        /// </exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<SearchDayHeader>> SearchDayHeadersAsync(System.Guid individualId, SearchDayHeadersQuery body, System.Threading.CancellationToken cancellationToken)
        {
            // The id is formatted with the invariant culture and then percent-escaped, giving a
            // relative path such as individuals/{id}/transactions/search/headers/day;
            // PrepareRequest may still change the builder before it becomes the request URI.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/transactions/search/headers/day");

            // The client is the instance's shared HttpClient; disposeClient_ stays false so the
            // finally block below never disposes it, leaving ownership with the class.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request is disposed only after the whole response has been handled, which
                // matters because every thrown exception re-reads the request body from
                // request_.Content first.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The body is serialized with the class's shared Newtonsoft settings; a null
                    // query serializes to the JSON literal null rather than throwing here.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    // Replaces the default text/plain; charset=utf-8 content type of StringContent
                    // with application/json, without a charset parameter.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    // Only text/plain is advertised in Accept; the body is turned into objects by
                    // ReadObjectResponseAsync regardless of that header.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the builder is turned into a string, so any edits
                    // it makes to urlBuilder_ end up in the final URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets the relative path pass through unchanged so
                    // HttpClient can resolve it against its base address.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead returns as soon as headers arrive, so the body is still
                    // streaming and the response must stay undisposed until
                    // ReadObjectResponseAsync or ReadAsStringAsync has consumed it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Always true in this method, so the response is disposed after every return
                    // or throw below.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are copied first and content headers then overwrite on
                        // matching keys, so headers such as Content-Type, which live on the
                        // content, also appear in the dictionary passed to exceptions.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The numeric status picks the branch: 200 returns data, 400/500/401/403
                        // throw with a parsed ErrorModel, and anything else, including other 2xx
                        // codes such as 204, throws with raw text.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<SearchDayHeader>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A successful status whose body deserializes to nothing is still
                            // treated as a failure rather than returning null to the caller.
                            if (objectResponse_.Object == null)
                            {
                                // The exception carries status, raw response text, merged headers,
                                // request URI and headers, and the serialized request body, which
                                // is available because this method's content is StringContent.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else if (status_ == 400)
                        {
                            // A 400 body is parsed as ErrorModel; if parsing yields nothing, the
                            // untyped exception is thrown instead of the Bad Request one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The parsed ErrorModel travels with the exception, so callers can
                            // inspect the server's error details instead of parsing text
                            // themselves.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // A 500 follows the same pattern as 400, with Server Error as the
                            // message.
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
                            // A 401 follows the same pattern, with Unauthorized as the message.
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
                            // A 403 follows the same pattern, with Forbidden as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Unlisted statuses read the body as raw text when content exists,
                            // because no model type is known for them.
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Runs after both the successful return and every throw above, releasing
                        // the response stream.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true here, so the shared client survives every call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>The warning transactions for the individual were successfully retrieved.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<WarningTransactionsResult> TransactionsWarningsAsync(System.Guid individualId)
        {
            // Uses the class-wide token, so cancelling _cancellationTokenSource aborts every call
            // made through token-less overloads, not just this one.
            return TransactionsWarningsAsync(individualId, _cancellationTokenSource.Token);
        }

        /// <returns>The warning transactions for the individual were successfully retrieved.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<WarningTransactionsResult> TransactionsWarningsAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
        {
            // The individual id is invariant-formatted and escaped into
            // individuals/{id}/transactions/warnings.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/transactions/warnings");

            // Same ownership rule as the search method: the shared client is borrowed, never
            // disposed.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // This GET sends no body, so request_.Content stays null and the request-body
                    // argument of every exception below evaluates to null.
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the URL string is taken, so its changes to the
                    // builder are honoured.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion again means the body must be read before the
                    // response is disposed in the finally block.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers overwrite response headers that share a key.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // Only 200 yields a WarningTransactionsResult; every other branch below
                        // ends in an exception.
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<WarningTransactionsResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // An empty or null-deserializing 200 body becomes an ApiException
                            // instead of a null result.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else if (status_ == 400)
                        {
                            // A 400 ErrorModel that fails to parse falls back to the untyped
                            // exception carrying the raw text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The parsed ErrorModel is attached to the Bad Request exception for
                            // callers to inspect.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else

                        if (status_ == 500)
                        {
                            // A 500 is handled like 400, with Server Error as the message.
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
                            // A 401 is handled like 400, with Unauthorized as the message.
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
                            // A 403 is handled like 400, with Forbidden as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any other status, such as 404 or 204, throws with the raw response
                            // text, or null when there is no content.
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposes the response whether the method returned or threw.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Stays false, so the shared HttpClient outlives this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>The transactions for which assets do not have prices were found successfully.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, System.Collections.Generic.ICollection<MissingAssetPriceInfo>>> GetMissingPricesAssetsAsync(System.Guid individualId)
        {
            // Delegates to the token-taking overload with the class-wide token; cancelling
            // _cancellationTokenSource therefore also cancels this lookup.
            return GetMissingPricesAssetsAsync(individualId, _cancellationTokenSource.Token);
        }
    }
}
