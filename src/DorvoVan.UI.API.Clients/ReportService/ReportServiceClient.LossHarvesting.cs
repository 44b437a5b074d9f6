/*
 * Sends GET requests for data tied to one individual's report and turns each response into a typed
 * result or an exception. Each full method builds a relative path from the escaped individual and
 * report ids and adds any query parameters. It then passes the request and the builder to
 * PrepareRequest and sends the request through the shared _httpClient. The status code decides the
 * outcome: 200 is deserialized and returned, 400, 401, 403 and 500 are read as ErrorModel and
 * thrown as ApiException<ErrorModel>, and any other code is thrown as ApiException with the raw
 * body. The overloads without a token use the token from the class-wide _cancellationTokenSource,
 * so cancelling that source stops those calls.
 */
namespace DorvoVan.UI.API.Clients.ReportService {
    public partial class ReportServiceClient : System.IDisposable
    {
        /// <param name="individualId">Individual Id</param>
        /// <param name="reportId">Report Id</param>
        /// <param name="classifications">Filter incoming entries to specific classifications</param>
        /// <param name="classification">Filter incoming entries to specific classification</param>
        /// <param name="startIndex">Starting Index for the pagination</param>
        /// <param name="itemCount">Item count for the pagination</param>
        /// <param name="sortColumn">Sort Column Id</param>
        /// <param name="sortOrder">Sort Order</param>
        /// <returns>Incoming Entry pagination response</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<IncomingEntryPaginatedResponse> GetIncomingEntriesAsync(System.Guid individualId, System.Guid reportId, System.Collections.Generic.IEnumerable<int>? classifications, int? classification, int? startIndex, int? itemCount, string? sortColumn, SortOrder? sortOrder, System.Threading.CancellationToken cancellationToken)
        {
            
            // Path segments go in a fixed order,
            // individuals/{individualId}/reports/{reportId}/incoming-entries, and the query
            // follows.
            var urlBuilder_ = new System.Text.StringBuilder();

            urlBuilder_.Append("individuals/");
            // Ids are formatted with the invariant culture and escaped, so each one becomes
            // exactly one path segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/incoming-entries");
            // The '?' is always added; if no parameter follows, the trim at the end removes it
            // again.
            urlBuilder_.Append('?');
            // A null list sends nothing, and an empty list also sends nothing because the loop
            // never runs.
            if (classifications != null)
            {
                foreach (var item_ in classifications)
                {
                    // Each value repeats the key, so classifications [3, 5] gives
                    // classifications=3&classifications=5&. Every pair ends with '&', so pairs can
                    // be chained without checking whether one came before.
                    urlBuilder_.Append(System.Uri.EscapeDataString("classifications")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(item_, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                }
            }
            // The single classification is sent under its own key and is not merged with the list,
            // so both can appear in one query.
            if (classification != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("classification")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(classification, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Pagination values are sent only when set; a startIndex of zero is not null and is
            // sent as startIndex=0.
            if (startIndex != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("startIndex")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startIndex, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (itemCount != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("itemCount")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(itemCount, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // An empty sortColumn string is not null, so it is sent as sortColumn= with no value.
            if (sortColumn != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortColumn")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortColumn, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (sortOrder != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortOrder")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortOrder, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character: the final '&' when any parameter was added, or the bare
            // '?' when none was. With classification 2 and startIndex 10 the builder ends in
            // ?classification=2&startIndex=10& and becomes ?classification=2&startIndex=10; with
            // no parameters it ends at /incoming-entries.
            urlBuilder_.Length--;

            // The shared client is used and disposeClient_ stays false, so the outer finally block
            // never disposes it and the same instance serves later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The Accept header asks for text/plain; the 200 and error bodies are still
                    // read as objects by ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // PrepareRequest receives the builder before the builder is turned into a
                    // string, so any change it makes to the builder ends up in the request URL.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // The URI is created with RelativeOrAbsolute, so a relative path is resolved
                    // against the HttpClient's BaseAddress when the request is sent.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // ResponseHeadersRead lets SendAsync return once the headers arrive and leaves
                    // the body unread until it is read below. This is why the response has to be
                    // disposed in the finally block.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Nothing sets disposeResponse_ to false, so the response is disposed on every
                    // path, including each throw.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are gathered into one dictionary
                        // for the exception or result; a content header whose key is already
                        // present replaces the entry taken from the response headers.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Only exact codes are matched, so a success code other than 200, such as
                        // 204, falls through to the final branch and throws.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<IncomingEntryPaginatedResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body deserializes to null is treated as an error, so
                            // callers never receive a null result.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Known error codes carry an ErrorModel body; if that body reads as
                            // null, a plain ApiException with the raw text is thrown instead of
                            // ApiException<ErrorModel>.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The exception carries the status, raw text, headers, parsed
                            // ErrorModel, request URI and request headers. The request body text
                            // is added only when the request content is StringContent.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // A 500 is handled like a 400 and differs only in the message.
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
                            // 401 and 403 follow the same pattern, so callers tell them apart by
                            // the status code on the exception.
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
                            // For any other status the body is read as plain text, or left null
                            // when there is no content, and placed in the exception with the code.
                            // A 404, for example, gives the message "The HTTP status code of the
                            // response was not expected (404)."
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        if (disposeResponse_) {
                            response_.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="individualId">Individual Id</param>
        /// <param name="reportId">Report Id</param>
        /// <returns>Asset LossHarvesting details.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AssetLossHarvesting>> GetLossHarvestingAsync(System.Guid individualId, System.Guid reportId)
        {
            // Uses the client-wide token, so this call is cancelled only when
            // _cancellationTokenSource is cancelled.
            return GetLossHarvestingAsync(individualId, reportId, _cancellationTokenSource.Token);
        }

        /// <param name="individualId">Individual Id</param>
        /// <param name="reportId">Report Id</param>
        /// <returns>Asset LossHarvesting details.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AssetLossHarvesting>> GetLossHarvestingAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
        {
            
            // Follows the same request flow as GetIncomingEntriesAsync, but the path has no query
            // string.
            var urlBuilder_ = new System.Text.StringBuilder();

            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            // The URL ends at /loss-harvesting with no '?', so there is no trailing trim. Adding
            // parameters in the '&'-terminated style above would need both the '?' and the trim.
            urlBuilder_.Append("/loss-harvesting");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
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
                            // The 200 body is read as a collection of AssetLossHarvesting. A body
                            // that reads as null throws, while a collection with no items is
                            // returned as it is.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<AssetLossHarvesting>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error mapping matches GetIncomingEntriesAsync code for code, so a
                            // change to one method's status handling must also be made in the
                            // other.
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
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed here whether the method returns the collection
                        // or throws.
                        if (disposeResponse_) {
                            response_.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="individualId">Individual id</param>
        /// <returns>Time series data return.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, CapitalGainDataPoint>> GetTimeSeriesCapitalGainsAsync(System.Guid individualId, System.Guid reportId, ChartTimeSpan? chartTimeSpan)
        {
            // Forwards chartTimeSpan as given, null included, and uses the client-wide token from
            // _cancellationTokenSource, so this call can be cancelled only through that source.
            return GetTimeSeriesCapitalGainsAsync(individualId, reportId, chartTimeSpan, _cancellationTokenSource.Token);
        }
    }
}
