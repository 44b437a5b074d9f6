/*
 * Fetches one page of capital gains for an individual's report over HTTP and turns the reply into
 * a typed result or an exception. The method first builds a relative URL with only the query
 * parameters that were supplied. It then sends a GET through the shared client, collects response
 * and content headers, and branches on the status code. The grouped variant forwards to its
 * overload that takes a token, passing the class's own token source instead of a caller's token.
 */
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended." when an extension method extends a derived type
#pragma warning disable 1591 // Disable "Missing XML Code Comments" output

namespace DorvoVan.UI.API.Clients.ReportService
{
    public partial class ReportServiceClient
    {
        /// <summary>
        /// Every nullable or string argument left null is omitted from the query, so the server
        /// applies its own default for it. The cancellation token covers the send and the body
        /// reads. A 200 reply yields the deserialized page, and the other status codes handled
        /// below end in an ApiException.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<CapitalGainPaginatedResponse> GetCapitalGainsAsync(System.Guid individualId, System.Guid reportId, System.Nullable<int> startIndex, System.Nullable<int> itemCount, string sortColumn, System.Nullable<SortOrder> sortOrder, System.Nullable<Term> term, System.Nullable<bool> assumedZeroBasis, string assetId, System.Nullable<long> startingAtMs, System.Nullable<long> endingAtMs, System.Nullable<ReturnType> returnType, System.Threading.CancellationToken cancellationToken)
        {
            // The path is built relative, with no scheme or host, so a relative URI reaches the
            // client's base address.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Both Guids are formatted with the invariant culture and percent-escaped before they
            // become path segments, so an unusual culture setting cannot change the path.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("capital-gains");
            // The '?' is appended even when no parameter follows; the trim after the last
            // parameter removes it in that case.
            urlBuilder_.Append('?');
            // Each parameter below follows the same pattern: escaped name, '=', escaped
            // invariant-culture value, then a trailing '&'. For example, startIndex = 20 appends
            // "startIndex=20&".
            if (startIndex != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("startIndex")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startIndex, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (itemCount != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("itemCount")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(itemCount, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Only null is checked, so an empty sortColumn is still sent as "sortColumn=".
            if (sortColumn != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortColumn")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortColumn, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (sortOrder != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortOrder")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortOrder, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (term != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("term")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(term, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (assumedZeroBasis != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("assumedZeroBasis")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assumedZeroBasis, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (assetId != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (startingAtMs != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("startingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (endingAtMs != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("endingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(endingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (returnType != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("returnType")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(returnType, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character, either the final '&' or the lone '?'. With only itemCount
            // = 50 the URL ends "capital-gains?itemCount=50&" and becomes
            // "capital-gains?itemCount=50". With no parameters "capital-gains?" becomes
            // "capital-gains".
            urlBuilder_.Length--;

            var client_ = _httpClient;
            // This flag is never set to true here, so the finally block never disposes the shared
            // client and it stays usable for later calls.
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only a text/plain Accept header is requested, yet the 200 and error branches
                    // still deserialize the body into objects.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest receives the builder before it is turned into a string, so
                    // any change it makes to the builder shows up in the final request URI.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead lets the call return once the headers arrive, and the
                    // body is read later by the branch that handles the status.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are copied first, and content headers then overwrite
                        // any entry with the same key, so an exception can carry one merged
                        // dictionary.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Codes not matched below, including other 2xx values such as 204, fall
                        // through to the final else and are reported as unexpected.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A body that deserializes to null is treated as an error rather than
                            // returned as an empty page.
                            var objectResponse_ = await ReadObjectResponseAsync<CapitalGainPaginatedResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // The last argument is the request body text only when the content
                                // is a StringContent. This GET sets no content itself, so the
                                // value is null unless PrepareRequest added a body.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } res ? await res : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The 400, 500, 401 and 403 branches share one shape. They read an
                            // ErrorModel and throw ApiException<ErrorModel> carrying it, with the
                            // label that matches the status. If the body yields no ErrorModel,
                            // they throw a plain ApiException instead, which still carries the raw
                            // text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } res ? await res : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } content_ ? await content_ : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } res ? await res : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } content_ ? await content_ : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } res ? await res : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } content_ ? await content_ : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } res ? await res : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } content_ ? await content_ : null);
                        }
                        else
                        {
                            // For an unlisted status the body is read as raw text without
                            // deserializing, so an unreadable body still reaches the exception,
                            // and the message includes the numeric code.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri!, request_.Headers, (request_.Content as System.Net.Http.StringContent)?.ReadAsStringAsync().ConfigureAwait(false) is { } res ? await res : null);
                        }
                    }
                    finally
                    {
                        // This flag stays true, so the response is disposed on every path, both
                        // after returning the page and after any throw, and that also releases the
                        // body stream left open by the headers-only read.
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
        /// The offset, limit, sortBy and isMissingBasis names differ from the parameters of the
        /// ungrouped call. The last three filters default to null, so callers may leave them out.
        /// </summary>
        public virtual System.Threading.Tasks.Task<GroupedCapitalGainPaginatedResponse> GetGroupedCapitalGainsAsync(System.Guid individualId, System.Guid reportId, System.Nullable<int> offset, System.Nullable<int> limit, string sortBy, System.Nullable<SortOrder> sortOrder, System.Nullable<Term> term, System.Nullable<bool> isMissingBasis, string assetId, System.Nullable<long> startingAtMs = null, System.Nullable<long> endingAtMs = null, System.Nullable<ReturnType> returnType = null)
        {
            // Passes the class-level token source's token, so the call can only be cancelled
            // through that source, not per call.
            return GetGroupedCapitalGainsAsync(individualId, reportId, offset, limit, sortBy, sortOrder, term, isMissingBasis, assetId, startingAtMs, endingAtMs, returnType, _cancellationTokenSource.Token);
        }
    }
}

#pragma warning restore  1591
