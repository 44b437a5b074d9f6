/*
 * Wraps three report-export calls to the report service over HTTP. Each call builds a relative URL
 * from escaped GUID path segments, lets PrepareRequest adjust the request and builder, sends
 * through the shared _httpClient and then branches on the integer status code. Every error branch
 * throws an ApiException: the typed ApiException<ErrorModel> when the body parses into an
 * ErrorModel, otherwise the plain one carrying the raw text. A successful download returns a
 * FileResponse that keeps the HTTP response open, while a successful cancel returns nothing. The
 * overloads without a token pass the token of the instance's _cancellationTokenSource field
 * instead.
 */
namespace DorvoVan.UI.API.Clients.ReportService
{
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 612 // Disable "CS0612 '...' is obsolete"
#pragma warning disable 649 // Disable "CS0649 Field is never assigned to, and will always have its default value null"
#pragma warning disable 1573 // Disable "CS1573 Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073 The result of the expression is always 'false' since a value of type 'T' is never equal to 'null' of type 'T?'"
#pragma warning disable 3016 // Disable "CS3016 Arrays as attribute arguments is not CLS-compliant"
 

    public partial class ReportServiceClient : System.IDisposable
    {
        /// <summary>
        /// Downloads or View of Report
        /// </summary>
        /// <returns>PDF file of report content</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<FileResponse> DownloadExportFileAsync(System.Guid individualId, System.Guid reportId, System.Guid exportFileId, System.Threading.CancellationToken cancellationToken)
        {
            // The path is
            // individuals/{individualId}/reports/{reportId}/export/{exportFileId}/download, with
            // no leading slash, so the client's base address (if any) resolves it as relative.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Each GUID goes through ConvertToString with the invariant culture and is then
            // escaped, so culture settings cannot change the segment text.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/export/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(exportFileId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/download");

            // The method borrows the shared client rather than creating one; the outer finally
            // disposes it only when disposeClient_ is true.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message is disposed when this block exits, even on success, but the
                // response it produced stays alive if it is handed off in a FileResponse.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only application/pdf is offered in the Accept header, matching the PDF the
                    // documented return value describes.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/pdf"));

                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ ends up in the request URI.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above and also an
                    // absolute URL if PrepareRequest rewrote the builder into one.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead makes SendAsync complete once the headers arrive,
                    // leaving the body unbuffered so a large file can be streamed instead of
                    // loaded into memory.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // This flag decides whether the finally block disposes the response; only the
                    // success branch clears it, because there the response outlives this method.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary for
                        // the exceptions and the FileResponse. A content header whose key also
                        // appears among the response headers overwrites it.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as a plain int, so codes such as 206 that the
                        // branches test for need no enum member.
                        var status_ = (int)response_.StatusCode;
                        // Error codes are checked in the order 400, 500, 401, 403; only one can
                        // match, so the order does not affect the result.
                        if (status_ == 400)
                        {
                            // The error body is read and deserialized as an ErrorModel; the result
                            // carries both the parsed object and the raw text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A body that does not yield an ErrorModel still produces an
                            // exception, but one without a typed payload, so the caller only gets
                            // the status and the raw text.
                            if (objectResponse_.Object == null)
                            {
                                // No content is set on these requests, so the StringContent check
                                // is false and the request-body argument is null.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            // The typed exception exposes the parsed ErrorModel, which lets
                            // callers read server error details for a 400 without parsing the text
                            // again.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // A 500 is handled like the 400 branch; only the message text differs.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // A 401 follows the same read-then-throw pattern, with the message
                            // Unauthorized.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // A 403 follows the same pattern, with the message Forbidden.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 200 || status_ == 206)
                        {
                            // A response without content yields Stream.Null, so the caller always
                            // gets a readable stream, which is empty in that case.
                            var responseStream_ = response_.Content == null ? System.IO.Stream.Null : await response_.Content.ReadAsStreamAsync().ConfigureAwait(false);
                            // The FileResponse receives the response object itself, so the stream
                            // it wraps stays backed by the open connection until that response is
                            // released.
                            var fileResponse_ = new FileResponse(status_, headers_, responseStream_, null, response_);
                            // Clearing disposeResponse_ here keeps the finally block from closing
                            // the response, which would otherwise cut off the stream just
                            // returned.
                            disposeClient_ = false; disposeResponse_ = false;
                            // Both 200 and 206 succeed, so a partial-content reply is returned the
                            // same way as a full one.
                            return fileResponse_;
                        }
                        else
                        {
                            // Any other status, for example 404, is read as text without parsing,
                            // and the resulting exception message reads "The HTTP status code of
                            // the response was not expected (404)."
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                    }
                    finally
                    {
                        // Every path except the 200/206 return disposes the response here,
                        // including each path that throws.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The client is the shared _httpClient, and disposeClient_ starts as false, so
                // this block leaves it usable for later calls.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Stop an export
        /// </summary>
        /// <returns>Export is canceled</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task CancelExportAsync(System.Guid individualId, System.Guid reportId, System.Guid exportFileId)
        {
            // Passes the token of the instance's _cancellationTokenSource, so cancelling that
            // source aborts every call made through the overloads that take no token.
            return CancelExportAsync(individualId, reportId, exportFileId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Stop an export
        /// </summary>
        /// <returns>Export is canceled</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task CancelExportAsync(System.Guid individualId, System.Guid reportId, System.Guid exportFileId, System.Threading.CancellationToken cancellationToken)
        {
            // Builds the same individuals/{id}/reports/{id}/export/{id} path as the download,
            // ending in /cancel instead of /download.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/export/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(exportFileId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/cancel");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The cancel is sent as DELETE with no body and no Accept header, since this
                    // call reads no content on success.
                    request_.Method = new System.Net.Http.HttpMethod("DELETE");

                    // As in the download, PrepareRequest can still change the builder before the
                    // URI is built from it.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion matters less here, because no success body is read,
                    // but the error branches still read the body on demand.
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
                        // Only 204 counts as success; a 200 falls through to the last branch and
                        // throws "The HTTP status code of the response was not expected (200)."
                        if (status_ == 204)
                        {
                            // Returning inside the try still runs the finally block, so the
                            // response is disposed because disposeResponse_ is never cleared in
                            // this method.
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error statuses 400, 500, 401 and 403 are handled as in the download:
                            // an ErrorModel becomes a typed exception, and an unparsed body
                            // becomes a plain one with the raw text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        {
                            // The fallback reads the body as text only when content exists, so a
                            // missing body gives a null response text rather than a failure.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The status number is built into the message text and also passed
                            // separately, so callers can branch on the code without parsing the
                            // message.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                    }
                    finally
                    {
                        // This method never hands the response to a caller, so it is disposed on
                        // every path, whether it returns or throws.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // As in the download, the shared client is disposed only if disposeClient_ was
                // set, which leaves it open for later requests.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Generate, download or view a Tax Report. format of the exported file(s) (csv or pdf) consolidation options
        /// </summary>
        /// <returns>Returns a CSV file.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<FileResponse> RetrieveFromCloudAsync(System.Guid individualId, System.Guid reportId, ExportType exportType, ConsolidateOption consolidateOption)
        {
            // Forwards to the overload that also takes a token, supplying the instance's shared
            // token, so this export request is cancelled together with any other call that used
            // that source.
            return RetrieveFromCloudAsync(individualId, reportId, exportType, consolidateOption, _cancellationTokenSource.Token);
        }
    }
}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  472
#pragma warning restore  612
#pragma warning restore 1573
#pragma warning restore 1591
#pragma warning restore 8073
#pragma warning restore 3016
