/*
 * Queries the report service for the state of export files and starts file downloads, as part of
 * the partial ReportServiceClient. Each request method builds a relative URL from GUID path
 * segments and lets PrepareRequest adjust the request and URL builder. It then sends a GET through
 * the shared _httpClient and maps the HTTP status either to a deserialized result or to an
 * ApiException. Bodies are read through ReadObjectResponseAsync, which returns both the object and
 * its raw text, so a thrown exception can carry what the server sent. The overloads without a
 * token pass _cancellationTokenSource.Token, so cancelling that one source cancels all of those
 * calls.
 */
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 1591 // Disable missing XML comment warnings for better readability of generated code.
#pragma warning disable 8073 // Disable warnings for API approval generation.

namespace DorvoVan.UI.API.Clients.ReportService
{
	using DorvoVan.UI.API.Clients.Exceptions;
	using System.Linq;

	public partial class ReportServiceClient : System.IDisposable 
	{
        /// <summary>
        /// Get the current status of a report export file
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 400: Bad Request</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 500: Server Error</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 401: Unauthorized</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 403: Forbidden</exception>
        public virtual async System.Threading.Tasks.Task<ExportStatusResult> GetExportStatusAsync(System.Guid individualId, System.Guid reportId, System.Guid exportFileId, System.Threading.CancellationToken cancellationToken)
        {
            // The path is relative and has the form
            // individuals/{individualId}/reports/{reportId}/export/{exportFileId}/status. Each
            // GUID is formatted with the invariant culture and then percent-escaped, which leaves
            // a GUID's hex digits and hyphens unchanged.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("export/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(exportFileId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("status");

            // The instance field is used rather than a new client, and disposeClient_ stays false.
            // The finally block at the end therefore never disposes it, and the same HttpClient
            // stays usable for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request is disposed only when this block ends, after the response has been
                // handled. Any exception built from request_.RequestUri and request_.Headers is
                // built while those are still valid.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only text/plain is sent in the Accept header, yet the body is still passed
                    // to ReadObjectResponseAsync for deserialization on the success and error
                    // paths.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest runs before the builder is turned into a string, so it can
                    // still change the URL as well as the request. Calling it after ToString would
                    // make any URL change it makes have no effect.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets the relative path through. HttpClient then resolves
                    // it against its BaseAddress, and a client with no BaseAddress cannot send a
                    // relative URI.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // With ResponseHeadersRead, SendAsync returns as soon as the headers arrive
                    // and leaves the body unread until a branch below reads it. That is why the
                    // response must be disposed in the finally block. The token can cancel both
                    // the send and the later body reads.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Nothing in this method clears the flag, so the response is disposed on every
                    // exit, whether by return or by throw.
                    var disposeResponse_ = true;
                    try
                    {
                        // The response headers and content headers are merged into one dictionary
                        // for ReadObjectResponseAsync and for any exception. A content header with
                        // the same key as a response header overwrites the earlier entry.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status code is compared as an int, and each documented code gets its
                        // own branch. For example, 204 matches none of them and falls through to
                        // the final branch.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // 200 is the only path that returns. The body is deserialized as one
                            // ExportStatusResult, and a null object is turned into an ApiException
                            // rather than handed back to the caller.
                            var objectResponse_ = await ReadObjectResponseAsync<ExportStatusResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // The request body is added to the exception only when the request
                                // content is StringContent. This method sets no content, so null
                                // is passed unless PrepareRequest attached some.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error responses are read as ErrorModel so the server's error details
                            // reach the caller through the typed exception below.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // An error status whose body yields no ErrorModel still throws,
                                // but as the untyped ApiException carrying only the raw text.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Even a well-formed 400 ends in a throw. Callers get the status, raw
                            // text, headers and ErrorModel through ApiException<ErrorModel>.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // The 500, 401 and 403 branches repeat the 400 pattern exactly; only
                            // the message text passed to the exception differs.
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
                            // For any other status the body is read as plain text without
                            // deserializing, or set to null when there is no content. For example,
                            // a 404 produces the message "The HTTP status code of the response was
                            // not expected (404)."
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // This runs after the result object has already been read out of the body,
                        // so disposing the response does not affect the returned value.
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
        /// Get status of all export files related to a single report generation
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 400: Bad Request</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 500: Server Error</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 401: Unauthorized</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 403: Forbidden</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ExportStatusResult>> GetReportWideExportStatusAsync(System.Guid individualId, System.Guid reportId)
        {
            
            // This passes the client-wide token, so every such call is cancelled together when
            // _cancellationTokenSource is cancelled.
            return GetReportWideExportStatusAsync(individualId, reportId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Get status of all export files related to a single report generation
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 400: Bad Request</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 500: Server Error</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 401: Unauthorized</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 403: Forbidden</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ExportStatusResult>> GetReportWideExportStatusAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
        {
            // The URL follows the same scheme as the single-file status call but has no export
            // file segment: individuals/{individualId}/reports/{reportId}/export/status.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture))).Append("/");
            urlBuilder_.Append("export/");
            urlBuilder_.Append("status");

            // The client is handled the same way as in GetExportStatusAsync: it is shared and not
            // disposed here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // As above, this must run before ToString so that any change PrepareRequest
                    // makes to the builder ends up in the sent URL.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // The body is read only after the status branch is chosen, so an unexpected
                    // status never tries to deserialize the collection.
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
                            // The body is deserialized as a collection of ExportStatusResult. An
                            // empty collection is not null and is returned unchanged; only a null
                            // result throws.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<ExportStatusResult>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The error branches mirror GetExportStatusAsync. Each status reads an
                            // ErrorModel and throws, using the typed exception only when an
                            // ErrorModel was actually read.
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
                            // An unexpected status carries the unparsed body text, or null when
                            // the response has no content, so callers can inspect what came back.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // This disposes the response on every exit path, including after the
                        // collection has been returned.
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
        /// Stream the report export file
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 400: Bad Request</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 500: Server Error</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 401: Unauthorized</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">Status Code 403: Forbidden</exception>
        public virtual System.Threading.Tasks.Task<FileResponse> DownloadExportFileAsync(System.Guid individualId, System.Guid reportId, System.Guid exportFileId)
        {
            
            // Passes _cancellationTokenSource.Token to the four-argument overload, as the other
            // token-less overloads in this client do.
            return DownloadExportFileAsync(individualId, reportId, exportFileId, _cancellationTokenSource.Token);
        }
	}
}

#pragma warning restore 108
#pragma warning restore 114
#pragma warning restore 472
#pragma warning restore 1573
#pragma warning restore 1591
#pragma warning restore 8073
