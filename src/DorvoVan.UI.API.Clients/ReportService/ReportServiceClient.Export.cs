
/*
 * Sends report export calls over HTTP for an individual's report. One call downloads the exported
 * file as a stream, and the other starts an export and returns its status. Both build the same
 * relative route from the individual, report, export type and consolidate option, with an optional
 * exportTypeOption query value. The route goes through PrepareRequest before it is read, is sent
 * on the instance's _httpClient, and the status code is then mapped to a result or an
 * ApiException. Error codes 400, 401, 403 and 500 are read as ErrorModel bodies, and any other
 * unexpected code throws with the raw body text. The download hands its live response to the
 * returned FileResponse, while the status call disposes its response before returning.
 */
namespace DorvoVan.UI.API.Clients.ReportService
{
    public partial class ReportServiceClient
    {
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<FileResponse> ExportReportAsync(System.Guid individualId, System.Guid reportId, ExportType exportType, ConsolidateOption consolidateOption, ExportTypeOption? exportTypeOption, System.Threading.CancellationToken cancellationToken)
        {
            // The route is built by hand in a StringBuilder so the optional query part can be
            // appended and its trailing separator cut in one place. Each path value is converted
            // with the invariant culture and then percent-escaped, so characters such as '/' or
            // '?' inside a value cannot split the route.
            var urlBuilder_ = new System.Text.StringBuilder();
            // With exportTypeOption null the builder ends up as
            // "individuals/{id}/reports/{id}/export/{type}/options/{option}?" before the trim. The
            // path is relative, so it resolves against the client's base address unless
            // PrepareRequest changes the builder.
            urlBuilder_.Append("individuals/")
              .Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)))
              .Append("/reports/")
              .Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)))
              .Append("/export/")
              .Append(System.Uri.EscapeDataString(ConvertToString(exportType, System.Globalization.CultureInfo.InvariantCulture)))
              .Append("/options/")
              .Append(System.Uri.EscapeDataString(ConvertToString(consolidateOption, System.Globalization.CultureInfo.InvariantCulture)))
              .Append('?');
            // The query parameter is written only when a value is given; a null option leaves just
            // the '?' that the trim below drops.
            if (exportTypeOption != null)
            {
                // The pair ends with '&' so further parameters could follow the same pattern; the
                // last separator is removed right after.
                urlBuilder_.Append(System.Uri.EscapeDataString("exportTypeOption")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(exportTypeOption, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character, which is either the '?' when there is no option or the '&'
            // after the option. This gives ".../options/X" or ".../options/X?exportTypeOption=Y".
            urlBuilder_.Length--;

            // client_ is the instance's shared _httpClient; disposeClient_ starts false and is not
            // set true in this method, so the outer finally leaves the client usable for later
            // calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message is disposed when this block ends, after the response has
                // been handled or an exception has been built from its URI and headers.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Asks for a PDF body; the success branch below does not check which content
                    // type actually came back.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/pdf"));

                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead returns once the headers arrive and leaves the body
                    // unread on the connection. The file can then be streamed rather than buffered
                    // in memory, which is why the response must stay undisposed while the stream
                    // is read.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Ownership flag: the finally disposes the response unless a branch hands it
                    // on to the caller.
                    var disposeResponse_ = true;
                    try
                    {
                        // Merges the response headers and the content headers into one dictionary
                        // that is passed to results and exceptions. A content header with the same
                        // key as a response header overwrites its value.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Codes are tested in the order 400, 500, 401, 403, then 200 or 206. Every
                        // other code, such as 404 or a redirect, reaches the final else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 400)
                        {
                            // The error body is deserialized as ErrorModel, and the raw text is
                            // kept alongside it for the exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // An error status whose body yields no model still throws, but as the
                            // non-generic ApiException carrying no ErrorModel.
                            if (objectResponse_.Object == null)
                            {
                                // The last argument is the request body text only when the request
                                // content is StringContent. This GET sets no content, so it is
                                // null here.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Callers can catch ApiException<ErrorModel> to reach the server's
                            // error details along with the status, raw text and headers.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Same two-step handling as 400, differing only in the message.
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
                            // Same pattern for 401.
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
                            // Same pattern for 403.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 200 || status_ == 206)
                        {
                            // 206 is treated as success too, producing the same FileResponse.
                            // Missing content gives Stream.Null rather than a null stream, and the
                            // response itself is passed in so it lives on with the stream.
                            var fileResponse_ = new FileResponse(status_, headers_, response_.Content == null ? System.IO.Stream.Null : await response_.Content.ReadAsStreamAsync().ConfigureAwait(false), null, response_);
                            disposeClient_ = false;
                            // Clearing the flag stops the finally from disposing the response,
                            // since that would close the stream the caller is about to read.
                            disposeResponse_ = false;
                            return fileResponse_;
                        }
                        else
                        {
                            // Unexpected codes read the body as plain text, or null when there is
                            // no content, and put the code into the message; for example, 404
                            // gives "...was not expected (404)."
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Runs on every throw path and on any failure while reading, so error
                        // responses are released; only the 200/206 branch skips it.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is still false on every path here, so the shared client is not
                // disposed.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>Accepted</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<ExportStatusResult> GenerateExportAsync(System.Guid individualId, System.Guid reportId, ExportType exportType, ConsolidateOption consolidateOption, ExportTypeOption? exportTypeOption)
        {
            // Takes the token from the instance's _cancellationTokenSource, so cancelling that
            // source cancels pending calls made through this overload.
            return GenerateExportAsync(individualId, reportId, exportType, consolidateOption, exportTypeOption, _cancellationTokenSource.Token);
        }

        /// <returns>Accepted</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<ExportStatusResult> GenerateExportAsync(System.Guid individualId, System.Guid reportId, ExportType exportType, ConsolidateOption consolidateOption, ExportTypeOption? exportTypeOption, System.Threading.CancellationToken cancellationToken)
        {
            // Same route and escaping as the download; the two calls differ in HTTP method, body,
            // Accept header and how success is read.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/")
              .Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)))
              .Append("/reports/")
              .Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)))
              .Append("/export/")
              .Append(System.Uri.EscapeDataString(ConvertToString(exportType, System.Globalization.CultureInfo.InvariantCulture)))
              .Append("/options/")
              .Append(System.Uri.EscapeDataString(ConvertToString(consolidateOption, System.Globalization.CultureInfo.InvariantCulture)))
              .Append('?');
            // As above, the query value is appended only when supplied.
            if (exportTypeOption != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("exportTypeOption")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(exportTypeOption, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Removes the trailing '?' or '&', exactly as in the download method.
            urlBuilder_.Length--;

            // Same shared client and the same never-set dispose flag as in the download method.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The POST carries an empty text/plain body. Because it is StringContent, each
                    // exception below includes its text as the request body.
                    request_.Content = new System.Net.Http.StringContent(string.Empty, System.Text.Encoding.UTF8, "text/plain");
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    // Accepts text/plain, yet the 202 body is still read through
                    // ReadObjectResponseAsync into an ExportStatusResult.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest again runs before the builder is turned into the URL.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion is used here too; the body is read fully by
                    // ReadObjectResponseAsync before the finally disposes the response.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Stays true on every path in this method, because nothing from the response
                    // outlives the call.
                    var disposeResponse_ = true;
                    try
                    {
                        // Same header merge as in the download, with content headers overwriting
                        // duplicates.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Success is checked first here; 202 is the only accepted code, so a 200
                        // falls through to the final else and throws.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 202)
                        {
                            // Deserializes the accepted body into ExportStatusResult, keeping the
                            // raw text for a possible exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ExportStatusResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // An empty or undeserializable 202 body throws rather than returning
                            // null to the caller.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Returns the fully read status object; the response is disposed by
                            // the finally on the way out.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // 400 is read as ErrorModel, the same as in the download method.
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
                            // 500 follows the same two-step handling.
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
                            // Same handling for 401.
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
                            // Same handling for 403.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Reads any other status body as text and reports the code in the
                            // message.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposes the response on every path, including the successful return.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is again left undisposed.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<ExportStatusResult> GetExportStatusAsync(System.Guid individualId, System.Guid reportId, System.Guid exportFileId)
        {
            // Forwards to the overload that takes a token, using the instance's
            // _cancellationTokenSource.Token, so cancelling that source also cancels this status
            // request.
            return GetExportStatusAsync(individualId, reportId, exportFileId, _cancellationTokenSource.Token);
        }
    }
}
