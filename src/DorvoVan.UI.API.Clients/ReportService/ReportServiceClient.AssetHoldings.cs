
/*
 * Builds GET requests against the report service for an individual's portfolio and turns each HTTP
 * reply into either a typed result or an ApiException. Each request method writes a relative path
 * plus optional query pairs into a StringBuilder, passes it to PrepareRequest, sends it through
 * the shared _httpClient, and then dispatches on the status code. A 200 is deserialized into the
 * return type, while 400, 500, 401 and 403 are read as ErrorModel and thrown. Any other status is
 * thrown with the raw body text. The overloads without a token delegate to the full versions using
 * the instance's _cancellationTokenSource token.
 */
namespace DorvoVan.UI.API.Clients.ReportService
{
    #pragma warning disable 1591

    public partial class ReportServiceClient
    {
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, CostBasisTimeSeriesModel>> GetCostBasisTimeSeriesAsync(System.Guid individualId, TimeSeriesWindow? chartTime, System.Threading.CancellationToken cancellationToken)
        {
            // Fetches the cost-basis time series for one individual, keyed by string. The path is
            // individuals/{escaped id}/portfolio/cost-basis/time-series, with an optional
            // chartTime query pair. A non-null dictionary is returned only on status 200, and
            // every other outcome ends in an ApiException. An empty dictionary is not null, so it
            // is returned rather than rejected.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The id goes through ConvertToString with the invariant culture and is then
            // percent-escaped, so its text cannot break the path. The trailing slash separates it
            // from the next segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("portfolio/cost-basis/time-series");
            // The '?' is always written, so each query pair can be appended as "name=value&"
            // without tracking whether it is the first one. The extra trailing character is
            // trimmed afterwards.
            urlBuilder_.Append("?");
            // A null chartTime leaves the query out entirely instead of sending an empty value.
            if (chartTime != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("chartTime")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString( chartTime, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character, which is either the unused '?' or the final '&'. Without
            // chartTime, "...time-series?" becomes "...time-series". With it,
            // "...time-series?chartTime=X&" becomes "...time-series?chartTime=X".
            urlBuilder_.Length--;

            var client_ = _httpClient;
            // Stays false, so the finally block below never disposes the shared _httpClient.
            var disposeClient_ = false;
            try
            {
                // The request message is disposed when this block exits, including when one of the
                // branches below throws.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest receives the builder before ToString is called, so anything
                    // it changes in the builder ends up in the URL that is sent.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above. HttpClient
                    // resolves a relative request URI against its BaseAddress.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // ResponseHeadersRead lets SendAsync return once the headers arrive, leaving
                    // the body unread. That is why the response is disposed explicitly in the
                    // finally block below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Collects the response headers into a dictionary from name to values.
                        // These are attached to every exception thrown below, so callers can
                        // inspect them.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            // Content headers are merged into the same dictionary. If a name
                            // already exists, the content header value replaces it.
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // Status 200 is deserialized into the dictionary type. The raw Text is
                            // kept alongside the Object so it can be attached to an exception.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.IDictionary<string, CostBasisTimeSeriesModel>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A body that deserializes to null is treated as an error, not
                            // returned. This means callers of a 200 never receive null.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Status 400 is read as an ErrorModel. A missing model falls back to a
                            // plain ApiException, and otherwise ApiException<ErrorModel> carries
                            // the parsed model.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The request body text is attached only when the content is
                            // StringContent. In every other case null is passed.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Status 500 follows the same shape as 400 and differs only in the
                            // "Server Error" label.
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
                            // Status 401 follows the same ErrorModel handling, labelled
                            // "Unauthorized".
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
                            // Status 403 follows the same ErrorModel handling, labelled
                            // "Forbidden".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any status not handled above is not deserialized. The body is read
                            // as plain text, or left null when there is no content.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The status number is placed in the message; a 404, for example,
                            // produces "The HTTP status code of the response was not expected
                            // (404).".
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is always true here, so the response and its unread
                        // stream are released on every path, including the throwing ones.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // This check exists alongside disposeClient_, but with the value set above the
                // client is left open for later calls.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<AssetHoldingsModel> GetAssetHoldingsAsync(System.Guid individualId, System.Guid? platformAccountId, SortOrder? sortByMarketValue, string asset, int? startIndex, int? itemCount)
        {
            // Passes the instance-wide _cancellationTokenSource token to the full overload.
            // Cancelling that source therefore cancels every call made through this overload.
            return GetAssetHoldingsAsync(individualId, platformAccountId, sortByMarketValue, asset, startIndex, itemCount, _cancellationTokenSource.Token);
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<AssetHoldingsModel> GetAssetHoldingsAsync(System.Guid individualId, System.Guid? platformAccountId, SortOrder? sortByMarketValue, string asset, int? startIndex, int? itemCount, System.Threading.CancellationToken cancellationToken)
        {
            // Fetches a page of an individual's asset holdings from individuals/{escaped
            // id}/portfolio/asset-holdings. Five optional filters become query pairs. Status
            // handling, header merging and disposal work exactly as in
            // GetCostBasisTimeSeriesAsync.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("portfolio/asset-holdings");
            urlBuilder_.Append("?");
            // Query pairs are appended in a fixed order: platformAccountId, sortByMarketValue,
            // asset, startIndex, itemCount. Each one is written only when its argument is
            // non-null.
            if (platformAccountId != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("platformAccountId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString( platformAccountId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (sortByMarketValue != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortByMarketValue")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString( sortByMarketValue, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Only null skips this pair. An empty string is still sent, as "asset=" followed by
            // the escaped result of ConvertToString.
            if (asset != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("asset")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString( asset, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (startIndex != null)
            {
                // startIndex and itemCount are passed through as given, with no range check on the
                // client side.
                urlBuilder_.Append(System.Uri.EscapeDataString("startIndex")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString( startIndex, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (itemCount != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("itemCount")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString( itemCount, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Removes the trailing '?' or '&'. With only startIndex S and itemCount N set,
            // "...?startIndex=S&itemCount=N&" becomes "...?startIndex=S&itemCount=N". With no
            // filters, the bare '?' is removed.
            urlBuilder_.Length--;

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // As in the method above, PrepareRequest sees the builder before it is turned
                    // into the request URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // The body is read lazily because of ResponseHeadersRead, and the finally
                    // block below releases it.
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
                        if (status_ == 200)
                        {
                            // A 200 is deserialized into AssetHoldingsModel. A null result is
                            // thrown as an ApiException rather than returned.
                            var objectResponse_ = await ReadObjectResponseAsync<AssetHoldingsModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error statuses 400, 500, 401 and 403 each parse an ErrorModel and
                            // throw ApiException<ErrorModel> with their own label. A plain
                            // ApiException is thrown when the model is missing.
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
                            // Any other status carries the raw body text, or null, in an
                            // ApiException whose message includes the status number.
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
                // disposeClient_ is false, so the shared client is not disposed by this method.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<AssetHoldingsWalletBreakdownModel> GetAssetHoldingsWalletBreakdownAsync(System.Guid individualId, string assetId)
        {
            // Supplies the instance-wide _cancellationTokenSource token to the overload that
            // accepts a cancellation token.
            return GetAssetHoldingsWalletBreakdownAsync(individualId, assetId, _cancellationTokenSource.Token);
        }
    }
}
