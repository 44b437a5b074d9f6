/*
 * Fetches a report's full details or its summary over HTTP GET and turns each response into either
 * a typed result or an ApiException. Both request methods build a relative URL from the individual
 * and report GUIDs. They let PrepareRequest adjust it, then send it through the shared
 * _httpClient. The body is deserialized with ReadObjectResponseAsync and chosen by status code:
 * 200 yields the result, while 400, 401, 403 and 500 become ApiException<ErrorModel>. The
 * token-less overloads forward to their full versions with the class-wide _cancellationTokenSource
 * token, so cancelling that source aborts every call made through them.
 */
namespace DorvoVan.UI.API.Clients.ReportService
{
    using DorvoVan.UI.API.Clients.Exceptions;
    
    public partial class ReportServiceClient : System.IDisposable
    {
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<ReportResponse> GetReportDetailsAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
        {
            // The path is relative, so the final address depends on whatever base address the
            // shared client carries. For two GUIDs a and b it becomes
            // "individuals/{a}/reports/{b}", with no leading slash.
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Each GUID is converted with the invariant culture and then percent-escaped by
            // EscapeDataString, so the segment cannot inject extra slashes or query characters
            // into the path.
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture))).Append('/');
            urlBuilder_.Append("reports/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(reportId, global::System.Globalization.CultureInfo.InvariantCulture)));
            
            // The shared client is borrowed, not owned: disposeClient_ is never set to true here,
            // so the outer finally leaves the client alive for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request stays undisposed until all response handling ends, because every
                // exception path below still reads request_.RequestUri, request_.Headers and
                // request_.Content.
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    // The server is asked for text/plain, yet the body is still handed to
                    // ReadObjectResponseAsync for deserialization rather than returned as raw
                    // text.
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ reaches the request. Calling ToString first
                    // would silently drop those changes.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above. HttpClient
                    // resolves it against its BaseAddress when sending.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead makes SendAsync return as soon as headers arrive,
                    // leaving the body on the open connection. That is why the response must not
                    // be disposed until the body has been read below.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // disposeResponse_ stays true on every path in this method, so the finally
                    // always releases the response and its connection, whether the method returns
                    // or throws.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary for
                        // deserialization and exceptions. A content header whose key also appears
                        // among the response headers overwrites it, since the indexer assigns
                        // rather than adds.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        // The status enum is cast to int so plain numeric comparisons pick the
                        // branch. A 404, for example, matches none of the listed codes and falls
                        // through to the final else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 body that deserializes to null, such as a literal "null", is
                            // treated as an error rather than returned. The raw text from
                            // objectResponse_.Text is kept in the exception for diagnosis.
                            var objectResponse_ = await ReadObjectResponseAsync<ReportResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // The request body is captured only when it is StringContent. A
                                // GET built here has no content, so this argument is null on this
                                // path.
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // A 400 never returns. The body is parsed as ErrorModel and thrown as
                            // ApiException<ErrorModel> so callers can inspect the server's error
                            // object. An unparseable or null error body instead raises the untyped
                            // ApiException with the raw text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // A 500 follows the same pattern as 400, differing only in the "Server
                            // Error" message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // A 401 is mapped the same way with the "Unauthorized" message.
                            // Callers that catch ApiException<ErrorModel> can tell it apart only
                            // by the status code, not by the exception type.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // A 403 follows the same mapping with the "Forbidden" message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // For any other status the body is not deserialized. It is read as a
                            // plain string, or left null when there is no content, and stored in
                            // the exception.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The status number is embedded in the message; for a 302 it reads
                            // "The HTTP status code of the response was not expected (302).".
                            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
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
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<ReportSummaryResponse> GetReportSummaryAsync(System.Guid individualId, System.Guid reportId)
        {
            // Uses the client-wide cancellation token, so this call can be cancelled only through
            // _cancellationTokenSource, not per call.
            return GetReportSummaryAsync(individualId, reportId, _cancellationTokenSource.Token);
        }
        
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<ReportSummaryResponse> GetReportSummaryAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
        {
            // The URL is the same as the details path plus a trailing "/summary" segment. For
            // GUIDs a and b it becomes "individuals/{a}/reports/{b}/summary".
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture))).Append('/');
            urlBuilder_.Append("reports/");
            // The slash appended after the report GUID separates it from "summary". Dropping it
            // would merge the two into a single unmatched segment.
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(reportId, global::System.Globalization.CultureInfo.InvariantCulture))).Append('/');
            urlBuilder_.Append("summary");
            
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // As in the details call, PrepareRequest may rewrite the builder, and it must
                    // run before the string is taken.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                    
                    // The body is streamed only after headers return, so the response is held open
                    // until ReadObjectResponseAsync finishes or an exception is thrown.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // The header dictionary merges response and content headers in the same
                        // way as the details call. Content headers win on duplicate keys.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        var status_ = (int)response_.StatusCode;
                        // The status mapping matches the details call exactly. Only the success
                        // type changes to ReportSummaryResponse, so any change to error handling
                        // has to be made in both methods to keep them consistent.
                        if (status_ == 200)
                        {
                            // A null deserialized summary is rejected with an ApiException
                            // carrying the raw text. A caller therefore never receives null from a
                            // completed task.
                            var objectResponse_ = await ReadObjectResponseAsync<ReportSummaryResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error bodies for 400 are parsed as ErrorModel. Parse failure to null
                            // downgrades the exception to the untyped ApiException.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Unlisted statuses keep the raw body text, or null without content,
                            // since no model is assumed for them.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is always disposed here, because disposeResponse_ is never
                        // cleared in this method.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ stays false, so the shared client survives this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <returns>OK</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<CapitalGainPaginatedResponse> GetCapitalGainsAsync(System.Guid individualId, System.Guid reportId, System.Nullable<int> offset, System.Nullable<int> limit, string sortBy, System.Nullable<SortOrder> sortOrder, System.Nullable<Term> term, System.Nullable<bool> isMissingBasis, string assetId, System.Nullable<long> startingAtMs = null, System.Nullable<long> endingAtMs = null, System.Nullable<ReturnType> returnType = null)
        {
            // All filter and paging arguments pass through unchanged, including nulls for the
            // optional time range and return type. Only the class-wide token is added, so
            // cancellation again goes through _cancellationTokenSource.
            return GetCapitalGainsAsync(individualId, reportId, offset, limit, sortBy, sortOrder, term, isMissingBasis, assetId, startingAtMs, endingAtMs, returnType, _cancellationTokenSource.Token);
        }
    }
}
