/*
 * Adds operations to the report service client for downloading a report file, reading a report's
 * total income value, and a token-less entry point for its total value. Each request-sending
 * method builds a relative path from escaped route values, sets the Accept header, and lets
 * PrepareRequest adjust the request and the builder. It then sends a GET through the instance's
 * _httpClient and branches on the status code once the headers have arrived. Listed error codes
 * are decoded into ErrorModel and thrown as ApiException<ErrorModel>, and any other code throws a
 * plain ApiException carrying the raw body text. The download returns the open response stream
 * inside a FileResponse, while the income value is deserialized and the response disposed before
 * returning.
 */
namespace DorvoVan.UI.API.Clients.ReportService {

	public partial class ReportServiceClient {

        /// <summary>
        /// Fetches a report as a file for the given individual, export type and consolidation
        /// option, asking for PDF. On 200 or 206 it returns a FileResponse wrapping the still-open
        /// body stream, and every other status ends in an exception. The cancellation token reaches
        /// only SendAsync and ReadObjectResponseAsync, not the stream and string reads.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<FileResponse> RetrieveFromCloudAsync(System.Guid individualId, System.Guid reportId, ExportType exportType, ConsolidateOption consolidateOption, System.Threading.CancellationToken cancellationToken) {
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("individuals/");
			// Each route value is escaped on its own with EscapeDataString so a value holding a
			// reserved character cannot split the path; for example a/b would be appended as
			// a%2Fb.
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/reports/");
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/download/");
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(exportType, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/options/");
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(consolidateOption, System.Globalization.CultureInfo.InvariantCulture)));
			var client_ = _httpClient;
			// disposeClient_ stays false on every path in this method, so the finally below never
			// disposes _httpClient and the client outlives this call.
			var disposeClient_ = false;
			try {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");

                    // Only application/pdf is advertised, yet the error branches below still
                    // decode their bodies as ErrorModel through ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/pdf"));

                    // PrepareRequest gets the builder before ToString runs, so anything it appends
                    // or alters ends up in the final URL; reading the URL earlier would lose those
                    // changes.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // The path has no scheme or host, so with RelativeOrAbsolute it stays a
                    // relative Uri, which HttpClient resolves against its BaseAddress when
                    // sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead makes SendAsync complete once the headers arrive,
                    // without buffering the body, which lets the success branch return a live
                    // stream instead of an in-memory copy.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // disposeResponse_ starts true so the finally disposes the response on every
                    // throw; only the success branch clears it.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary for
                        // the exceptions and the FileResponse. Content headers go through the
                        // indexer, so a name present in both sets takes the content value instead
                        // of failing as Add would on a duplicate key.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is cast to int to compare with the numeric codes below; each
                        // code is tested on its own, so the order of the nested checks does not
                        // change which branch runs.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 402)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // If the decoded ErrorModel is null, a plain ApiException is thrown
                            // instead, so handlers that catch only ApiException<ErrorModel> will
                            // not see it; the raw Text is still attached.
                            if (objectResponse_.Object == null)
                            {
                                // No content is assigned to this GET request, so the is
                                // StringContent test is false and null is passed as the request
                                // body.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }

                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Report payment required", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // 404 follows the same two-step pattern as 402: a typed ErrorModel
                            // exception, or a plain one when the decoded object is null.
                            if (status_ == 404)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Not Found", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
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
                                {
                                    // 500, 401 and 403 repeat that pattern with their own
                                    // messages; another documented code would need one more branch
                                    // of this shape before the final else.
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
                                    {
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
                                        {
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
                                                // Both 200 and 206 count as success, so a
                                                // partial-content reply is returned as a file just
                                                // like a full one; only the status code passed into
                                                // the FileResponse tells them apart.
                                                if (status_ == 200 || status_ == 206)
                                                {
                                                    // A missing content object becomes Stream.Null, an
                                                    // empty stream, so the caller receives a readable
                                                    // stream rather than null. The response itself is
                                                    // passed into FileResponse along with its stream.
                                                    var responseStream_ = response_.Content == null ? System.IO.Stream.Null : await response_.Content.ReadAsStreamAsync().ConfigureAwait(false); var fileResponse_ = new FileResponse((int)response_.StatusCode, headers_, responseStream_, null, response_);
                                                    // Clearing both flags keeps the finally blocks from
                                                    // disposing the response, whose body stream the
                                                    // caller still has to read; disposing it here would
                                                    // close that stream before it is consumed.
                                                    disposeClient_ = false; disposeResponse_ = false;
                                                    return fileResponse_;
                                                }
                                                else
                                                {
                                                    // Any other status, for example 409, is read as raw
                                                    // text and thrown as a plain ApiException whose
                                                    // message ends with (409).
                                                    var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every exit from the try: it disposes the response on all
                        // throwing paths and is skipped only after the success branch hands the
                        // response off.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
			}
			finally {
				if (disposeClient_)
					client_.Dispose();
			}
        }

        /// <summary>
        /// This overload forwards _cancellationTokenSource.Token, so the call can be cancelled only
        /// through that instance-held source, not per call.
        /// </summary>
        public virtual System.Threading.Tasks.Task<TotalIncomeValueResult> GetTotalIncomeValueAsync(System.Guid individualId, System.Guid reportId) {
            return GetTotalIncomeValueAsync(individualId, reportId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Reads the total income value of a report. Only 200 is success here; 206, 402 and 404,
        /// which the download handles, fall through to the final exception. The body is fully
        /// deserialized before returning, so the response can be disposed on every path.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<TotalIncomeValueResult> GetTotalIncomeValueAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/total-income-value");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The using declaration disposes the request when the try block is left, including
                // when an exception is thrown from it.
                using var request_ = new System.Net.Http.HttpRequestMessage();
                request_.Method = new System.Net.Http.HttpMethod("GET");

                // The server is asked for text/plain, while the 200 branch deserializes the body
                // into TotalIncomeValueResult through ReadObjectResponseAsync.
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                PrepareRequest(client_, request_, urlBuilder_);

                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                var disposeResponse_ = true;
                try
                {
                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    // As in the download, content headers overwrite same-named response headers.
                    if (response_.Content != null && response_.Content.Headers != null)
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    var status_ = (int)response_.StatusCode;

                    // Each status check ends in a return or a throw, so at most one of these
                    // blocks runs, and execution reaches the bottom only when none matched.
                    if (status_ == 200)
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<TotalIncomeValueResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        // A 200 whose body decodes to null is not treated as success; it throws a
                        // plain ApiException carrying the raw text.
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }

                        return objectResponse_.Object;
                    }

                    // 400, 500, 401 and 403 each throw ApiException<ErrorModel> with the decoded
                    // server error, or a plain ApiException when that decodes to null.
                    if (status_ == 400)
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }

                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);

                    }

                    if (status_ == 500)
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }

                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);

                    }

                    if (status_ == 401)
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }

                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);

                    }

                    if (status_ == 403)
                    {
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }

                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);

                    }

                    // Reached for every other status; for example a 404 lands here and is thrown
                    // as a plain ApiException with the raw body and a message ending in (404), not
                    // as ApiException<ErrorModel>.
                    var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);

                }
                finally
                {
                    // Nothing in this method clears disposeResponse_, so the response is disposed
                    // on the return path as well as on every throw.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
            finally
            {
                // disposeClient_ is never set true here, so the shared _httpClient is left open.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Token-less entry point for the total value: it forwards to the three-argument overload
        /// with the instance's _cancellationTokenSource.Token, so cancellation is tied to that
        /// source rather than chosen per call.
        /// </summary>
        public virtual System.Threading.Tasks.Task<TotalValueResult> GetTotalValueAsync(System.Guid individualId, System.Guid reportId)
        {
            return GetTotalValueAsync(individualId, reportId, _cancellationTokenSource.Token);
        }
	}
}
