/*
 * Fetches balance data for one individual from a transactions service over HTTP, as relative GET
 * requests under individuals/{id}/balances/, and either returns a typed result or throws
 * ApiException. Each full method builds the path, appends the optional assetId and
 * platformAccountId query values, lets PrepareRequest adjust the request and builder, and then
 * sends it through the shared _httpClient. The response headers are merged with the content
 * headers, and the status code picks the outcome: 200 is read into the result type, while 400,
 * 500, 401 and 403 are read as ErrorModel and thrown. The shorter overloads pass on the token of
 * the class-wide _cancellationTokenSource.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

using System.ComponentModel.DataAnnotations;

namespace DorvoVan.UI.API.Clients.TransactionsService
{
    public partial class TransactionsServiceClient
    {
        /// <summary>
        /// Returns a balance summary for a particular asset. Aggregates the total
        /// balance across all one or many accounts.
        /// <br/>
        /// Stability Notes: This information is experimental. The structure of the
        /// data or the assumptions that make up the business logic may change in
        /// the future.
        /// </summary>
        /// <param name="individualId">The ID of the individual to fetch balances for</param>
        /// <param name="assetId">The ID of an asset to fetch balances for (eg: BTC, ETH, USD). Not required.</param>
        /// <param name="platformAccountId">The ID of a platform account to fetch balances for. Not required.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<AssetBalanceSummary> GetAssetBalanceSummaryAsync(System.Guid individualId, string assetId, System.Guid? platformAccountId, System.Threading.CancellationToken cancellationToken)
        {
            // The path is built as relative text; the request URI is only created after
            // PrepareRequest has seen the builder, so the builder must stay mutable until then.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The Guid is formatted with the invariant culture and then escaped, so the path
            // segment cannot carry reserved characters such as '/' or '?'.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/balances/summary");
            // A '?' is always added, even when no query value follows; the trailing-character trim
            // below is what removes it in that case.
            urlBuilder_.Append('?');
            // A null assetId leaves the parameter out entirely, while an empty string still adds
            // "assetId=" with no value; each added pair ends with '&' so the next pair can follow
            // directly.
            if (assetId != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (platformAccountId != null) {
                // The nullable Guid is only added when it has a value; its text is escaped the
                // same way as assetId, so a value like "BTC/X" given for assetId becomes "BTC%2FX"
                // in the query.
                urlBuilder_.Append(System.Uri.EscapeDataString("platformAccountId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(platformAccountId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character, which is always either the trailing '&' or the bare '?'.
            // Example: assetId "BTC" and no platform account gives
            // "individuals/G/balances/summary?assetId=BTC&" and then "…?assetId=BTC"; with both
            // filters null, "…/summary?" becomes "…/summary".
            urlBuilder_.Length--;

            // The client is the instance-wide one, and disposeClient_ stays false, so the finally
            // block at the end leaves it open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The request asks for text/plain, but the 200 branch still passes the body to
                    // ReadObjectResponseAsync to be turned into the typed result.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                
                    // PrepareRequest runs before the builder is turned into text, so any change it
                    // makes to urlBuilder_ ends up in the URI that is sent.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above; HttpClient
                    // resolves a relative request URI against its BaseAddress.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // With ResponseHeadersRead, SendAsync returns as soon as the headers arrive
                    // and the body is read later, so the response has to stay undisposed until a
                    // branch below has read it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // The header map starts from the response headers; the loop after it
                        // copies the content headers (such as Content-Type) in by key, so a key
                        // present in both ends up with the content-header value.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as text, so only exact codes match; for example
                        // 204 or 404 matches no branch and falls through to the final else.
                        var status_ = ((int)response_.StatusCode).ToString();
                        if (status_ == "200")
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<AssetBalanceSummary>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body ReadObjectResponseAsync could not turn into an
                            // object is treated as an error; the raw text is kept on the exception
                            // so callers can see what arrived.
                            if (objectResponse_.Object == null)
                            {
                                // The request body is only read back for the exception when it is
                                // a StringContent; otherwise null is passed.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Returning inside the try still runs the finally block, so the
                            // response is disposed after the object has been read.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == "400")
                        {
                            // Error statuses are read as ErrorModel. If that yields no object, a
                            // plain ApiException carries the raw text; otherwise the typed
                            // ApiException<ErrorModel> carries the parsed model.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Throws even on a fully parsed error body, so a 400 never reaches the
                            // caller as a return value; the "Bad Request" label and the status
                            // code both go on the exception.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == "500")
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // 500 follows the same pattern as 400 with the label "Server Error";
                            // the branches are tried in the order 400, 500, 401, 403, which only
                            // matters for readability since the codes are exclusive.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == "401")
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // 401 is thrown as "Unauthorized" with the parsed ErrorModel attached
                            // when one could be read.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == "403")
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // 403 is thrown as "Forbidden" in the same shape.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any other status skips deserialization and reads the body as a plain
                            // string, or null when there is no content, so the exception message
                            // and data still show what the server sent.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is set true straight after sending and never cleared
                        // here, so every path, including each throw above, disposes the response.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Only disposes the client when the flag says it is owned by this call, which the
                // line setting disposeClient_ to false rules out here.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <summary>
        /// Returns a summary of balance diffs across connected accounts and assets. Summary provides
        /// two types of balance diffs: 
        /// <br/>
        /// * A small, but time-expensive balance diff using fetched exchange activity 
        /// * A quickly-computed balance diff using pre-fetched aggregated X-day holdings
        /// <br/>
        /// Stability Notes: This information is experimental. The structure of the
        /// data or the assumptions that make up the business logic may change in
        /// the future. 
        /// </summary>
        /// <param name="individualId">The ID of the individual to fetch balance diffs for</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<GetAssetBalanceWarningsResult> GetAssetBalanceWarningsAsync(System.Guid individualId, string assetId, System.Guid? platformAccountId)
        {
            // Uses the token of the instance-wide _cancellationTokenSource, so cancelling that
            // source stops every call made through these token-less overloads.
            return GetAssetBalanceWarningsAsync(individualId, assetId, platformAccountId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Returns a summary of balance diffs across connected accounts and assets. Summary provides
        /// two types of balance diffs: 
        /// <br/>
        /// * A small, but time-expensive balance diff using fetched exchange activity 
        /// * A quickly-computed balance diff using pre-fetched aggregated X-day holdings
        /// <br/>
        /// Stability Notes: This information is experimental. The structure of the
        /// data or the assumptions that make up the business logic may change in
        /// the future.
        /// </summary>
        /// <param name="individualId">The ID of the individual to fetch balances for</param>
        /// <param name="assetId">The ID of an asset to fetch balances for (eg: BTC, ETH, USD). Not required.</param>
        /// <param name="platformAccountId">The ID of a platform account to fetch balances for. Not required.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<GetAssetBalanceWarningsResult> GetAssetBalanceWarningsAsync(System.Guid individualId, string assetId, System.Guid? platformAccountId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The same URL scheme as the summary call, ending in /balances/warnings; individualId
            // is still escaped with the invariant culture before being placed in the path.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/balances/warnings");
            urlBuilder_.Append('?');
            if (assetId != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Both filters are optional here as well; passing null for each sends the warnings
            // request with no query string at all.
            if (platformAccountId != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("platformAccountId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(platformAccountId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Trims the trailing '&' or lone '?' left by the query loop, exactly as in the summary
            // request.
            urlBuilder_.Length--;

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                
                    // The hook sees the same request object and builder that are sent, so headers
                    // it adds or path changes it makes apply to this call.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // The cancellation token is honoured while waiting for headers; the body reads
                    // below receive the same token through ReadObjectResponseAsync.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers overwrite response headers that share a key, and the
                        // merged map is what every ApiException below receives.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Only "200" counts as success; any other 2xx code is handled by the
                        // unexpected-status branch and thrown.
                        var status_ = ((int)response_.StatusCode).ToString();
                        if (status_ == "200")
                        {
                            // The success body is read as GetAssetBalanceWarningsResult; a missing
                            // object results in the "Response was null" exception instead of a
                            // null return.
                            var objectResponse_ = await ReadObjectResponseAsync<GetAssetBalanceWarningsResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == "400")
                        {
                            // A 400 body is parsed as ErrorModel so callers can catch
                            // ApiException<ErrorModel> and inspect the server's error details.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == "500")
                        {
                            // For 500 the parsed ErrorModel travels on the exception labelled
                            // "Server Error"; when parsing gives nothing, the raw text is kept
                            // instead.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == "401")
                        {
                            // 401 ends in an "Unauthorized" exception carrying the ErrorModel, or
                            // in the plain form when the body could not be read as one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == "403")
                        {
                            // 403 follows the same two-step check and throws "Forbidden".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Unlisted statuses put the numeric code into the message, for example
                            // "(404)", and keep the body text as response data.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Runs after both the return and every throw, releasing the connection
                        // held open by ResponseHeadersRead.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The flag stays false in this method too, so the shared client stays usable after
                // the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <summary>
        /// Fetches the latest sync statuses for a given set of parameters (addresses,exchange accounts, ...)
        /// </summary>
        /// <param name="individualId">The ID of the individual whose data sources to get statuses for.</param>
        /// <returns>The status of syncs for a particular data source.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CoinStatsSyncResult>> GetSyncStatusAsync(System.Guid individualId)
        {
            // Passes the individual's ID on with the shared _cancellationTokenSource token, so
            // this overload can only be cancelled through that source.
            return GetSyncStatusAsync(individualId, _cancellationTokenSource.Token);
        }
    }
}
