/*
 * Sends GET requests to a transactions service through a shared HttpClient and turns each response
 * into a typed result or an exception. Each request method builds a relative URL in a
 * StringBuilder, escaping every path and query value. It then lets PrepareRequest adjust the
 * request and the builder, sends the request, and branches on the status code. A 200 body goes
 * through ReadObjectResponseAsync, the listed error codes are read as ErrorModel and thrown as
 * ApiException<ErrorModel>, and any other code is thrown as ApiException with the raw body.
 * Overloads without a token use the token of _cancellationTokenSource, and the response is
 * disposed once handling ends while _httpClient stays open.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
    /// <summary>
    /// TransactionsServiceClient
    /// </summary>
    public partial class TransactionsServiceClient : System.IDisposable
    {
        /// <param name="address">Blockchain address</param>
        /// <param name="blockchain">Blockchain</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<GetIndividualWalletLabelResponse>> GetIndividualWalletLabelAsync(System.Guid individualId, string address, Blockchain? blockchain, System.Threading.CancellationToken cancellationToken)
        {
            // address is a required path segment, so a null value fails with ArgumentNullException
            // before anything is built or sent; individualId is a Guid and cannot be null, and
            // blockchain is optional.
            if (address == null)
                throw new System.ArgumentNullException("address");

            // The URL is built relative, with no host and no leading slash, and becomes a full
            // address only when HttpClient resolves it against its BaseAddress, which the relative
            // UriKind below permits.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // ConvertToString with InvariantCulture formats the Guid the same way whatever the
            // thread culture is, and EscapeDataString percent-encodes the result so it stays one
            // path segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("labels/");
            urlBuilder_.Append("address/");
            // Escaping matters most here because address is free text: an unescaped '/' or '?' in
            // it would split the path or start the query early. The '?' is appended
            // unconditionally and trimmed later if no parameter follows it.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(address, System.Globalization.CultureInfo.InvariantCulture))).Append("?");
            // When blockchain is null the parameter is left out entirely rather than sent with an
            // empty value.
            if (blockchain != null)
            {
                // Each query pair is written with a trailing '&' so further pairs could follow in
                // the same form; the last separator is removed right after.
                urlBuilder_.Append(System.Uri.EscapeDataString("blockchain")).Append("=").Append(System.Uri.EscapeDataString(ConvertToString(blockchain, System.Globalization.CultureInfo.InvariantCulture))).Append("&");
            }
            // Drops the last character, which is either the '?' (no blockchain) or the trailing
            // '&'. Example: with blockchain null the builder ends "address/abc?" and becomes
            // "address/abc"; with a value it ends "?blockchain=X&" and becomes "?blockchain=X".
            urlBuilder_.Length--;

            // The shared _httpClient is used directly, and disposeClient_ is never set to true in
            // this method, so the outer finally leaves the client open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Accept lists text/plain as the only media type for this GET; no request body
                    // is set in this method.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the URL string is taken, and it receives both the
                    // request and the builder, so any change it makes to either is what actually
                    // gets sent.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above; HttpClient
                    // combines it with its BaseAddress when sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead lets SendAsync complete as soon as the headers arrive,
                    // leaving the body to be read in the branches below; that open body is why the
                    // response is disposed in the finally block. The same token is passed on to
                    // ReadObjectResponseAsync.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Stays true on every path, so the response is disposed whether the try block
                    // returns or throws.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are gathered into one dictionary that is passed to
                        // ReadObjectResponseAsync and attached to every exception thrown below.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            // Content headers such as Content-Type are merged in; if a key appears
                            // in both sets, the content header's value replaces the response
                            // header's.
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Each status is compared for exact equality, so the order of the branches
                        // does not change which one runs; any code not listed reaches the final
                        // else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // Reads the body as a collection of labels. An empty collection counts
                            // as a valid result and is returned; only a null object is treated as
                            // an error.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<GetIndividualWalletLabelResponse>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // The raw response text is attached so the caller can see what the
                                // server sent. The request body is attached only when the request
                                // content is a StringContent, otherwise null.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Returning still passes through the finally block, so the response is
                            // disposed before the caller receives the collection.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 404)
                        {
                            // For 404 the body is read as ErrorModel, but even a successful parse
                            // ends in an exception: this method returns normally only for status
                            // 200.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // When the error body yields no ErrorModel the caller gets a plain
                                // ApiException rather than ApiException<ErrorModel>, so a handler
                                // that catches only the typed exception misses this case.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The parsed ErrorModel travels with the exception next to the status,
                            // raw text and headers, under the message "Not Found".
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Not Found", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 400)
                        {
                            // 400 follows the same pattern as 404: read ErrorModel, throw untyped
                            // if it is null, otherwise throw it typed.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Labelled "Bad Request"; the ErrorModel carries whatever detail the
                            // server returned.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // 500 is handled only when it matches exactly; other 5xx codes such as
                            // 502 reach the final else instead.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Labelled "Server Error".
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 uses the same ErrorModel flow as the codes above.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Labelled "Unauthorized".
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // 403 uses the same ErrorModel flow as the codes above.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Labelled "Forbidden".
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any other status, for example 204 or 502, is read only as raw text,
                            // or null when there is no content, and is never deserialized.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The message embeds the number, so a 502 gives "The HTTP status code
                            // of the response was not expected (502)."
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposing here releases the connection held open by ResponseHeadersRead,
                        // whether a value was returned or an exception thrown.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is still false here, so the shared client survives the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MetaMaskPortfolioSyncResult>> GetSyncStatus2Async(System.Guid individualId)
        {
            // Overload without a token: it passes the token of _cancellationTokenSource, so
            // cancelling that source cancels calls made this way.
            return GetSyncStatus2Async(individualId, _cancellationTokenSource.Token);
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<MetaMaskPortfolioSyncResult>> GetSyncStatus2Async(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
        {
            // The path is individuals/{individualId}/metamask-portfolio/sync-status with no query
            // string, so unlike the label request there is no trailing separator to trim.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The Guid is formatted with InvariantCulture and escaped, as in the label request.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("metamask-portfolio/");
            urlBuilder_.Append("sync-status");

            // Same shared client, again left undisposed because disposeClient_ stays false.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before ToString below, so any change it makes to the
                    // builder is what gets sent.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-first completion as above; the body is read only inside the status
                    // branches.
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
                        // 200 reads a collection of sync results; an empty collection is returned
                        // as is, and a null object throws.
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<MetaMaskPortfolioSyncResult>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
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
                            // Unlisted codes, 404 among them for this request, are read as raw
                            // text only, or null when there is no content.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Releases the response on every exit from the try block.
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

        /// <summary>
        /// Gets Market Value Time Series
        /// </summary>
        /// <param name="timePeriod">Time period</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<MarketValueTimeSeriesModel> GetMarketValueTimeSeriesAsync(System.Guid individualId, TimePeriod timePeriod)
        {
            // Forwards timePeriod unchanged to the overload that takes a token, passing the token
            // of _cancellationTokenSource so that cancelling the source cancels this call.
            return GetMarketValueTimeSeriesAsync(individualId, timePeriod, _cancellationTokenSource.Token);
        }
    }
}
