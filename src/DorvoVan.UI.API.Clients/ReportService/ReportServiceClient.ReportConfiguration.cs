/*
 * Client calls for a user's report configuration: deleting the yearly overrides, reading the
 * report settings, and a short edit overload. Each full method builds a relative URL, lets
 * PrepareRequest adjust the request, and sends it through the shared _httpClient. It then gathers
 * the response headers and maps the status code either to a return value or to an ApiException.
 * The overloads without a token pass _cancellationTokenSource.Token to the overload that takes
 * one. CS0108 is turned off for this file and restored at its end.
 */
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."

namespace DorvoVan.UI.API.Clients.ReportService
{
    public partial class ReportServiceClient
    {
        /// <summary>
        /// Deletes the yearly report configuration overrides of a user.
        /// </summary>
        /// <param name="individualId">Identify the user.</param>
        /// <param name="year">The report year.</param>
        /// <returns>No Content</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task DeleteYearlyUserReportOverridesAsync(System.Guid individualId, int year, System.Threading.CancellationToken cancellationToken)
        {
            // The path is relative: it has no leading slash or host, so it resolves against the
            // client's base address.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The Guid goes through ConvertToString with the invariant culture and is then
            // percent-escaped, so it forms exactly one path segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/report-configuration-overrides/");
            // The year is also formatted with the invariant culture, so no culture-specific digits
            // or separators reach the URL.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(year, System.Globalization.CultureInfo.InvariantCulture)));
    
            var client_ = _httpClient;
            // The client is the instance's shared _httpClient and this flag stays false, so the
            // finally block below never disposes it and later calls can reuse it.
            var disposeClient_ = false;
            try
            {
                // The request message is disposed when this block ends, after the response has
                // been read and its own finally has run.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("DELETE");
                    // PrepareRequest receives the URL builder before it is turned into a string,
                    // so it can still change the path before RequestUri is set.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above, and an absolute
                    // URL if PrepareRequest produced one.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // With ResponseHeadersRead, SendAsync returns once the headers arrive, and the
                    // body is read later from the open response. That is why the response is not
                    // disposed until the finally below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary for
                        // the deserializer and the exceptions. When a key appears in both, the
                        // content header value replaces the response one.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
    
                        // The status is compared as an int, so each branch below matches one exact
                        // code, and the order of the checks does not change the result.
                        var status_ = (int)response_.StatusCode;
                        // 204 is the only success for the delete: the method returns without
                        // reading a body.
                        if (status_ == 204)
                        {
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // For 400, the body is read as an ErrorModel, and its raw text is kept
                            // as well for the exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 400 whose body deserializes to null gets the plain ApiException
                            // rather than the typed one.
                            if (objectResponse_.Object == null)
                            {
                                // A DELETE request here carries no content, so the last argument
                                // is null. A request body is copied into the exception only when
                                // it is StringContent.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the deserialized ErrorModel along with
                            // the status, raw text, headers and request details.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // The 500 case follows the same pattern as 400; only the message
                            // differs.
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
                            // 401 is handled the same way, with the message "Unauthorized".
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
                            // 403 is handled the same way, with the message "Forbidden".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any other status lands here, with the raw body read as a string if
                            // there is content. For example, a 404 throws with the message "The
                            // HTTP status code of the response was not expected (404)."
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never set to false in this method, so the response
                        // is disposed on every path, including returns and thrown exceptions.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // This block runs after the request is disposed. Because disposeClient_ is false,
                // _httpClient is left open.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Gets the Individual's Report Configuration.
        /// </summary>
        /// <param name="individualId">Identify the user.</param>
        /// <returns>Report Configuration retrieved.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<UserReportSettingsModel> GetIndividualReportConfigurationAsync(System.Guid individualId)
        {
            // Forwards to the cancellable overload using the instance-wide token, so cancelling
            // _cancellationTokenSource cancels this call.
            return GetIndividualReportConfigurationAsync(individualId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Gets the Individual's Report Configuration.
        /// </summary>
        /// <param name="individualId">Identify the user.</param>
        /// <returns>Report Configuration retrieved.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<UserReportSettingsModel> GetIndividualReportConfigurationAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
        {
            // The URL is individuals/{escaped id}/report-settings, relative to the client's base
            // address like the delete path.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/report-settings");
    
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The Accept header asks for text/plain, yet the 200 body is still
                    // deserialized into UserReportSettingsModel by ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
    
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // The response is read from headers onward, as in the delete method, so the
                    // response stays open until its finally block.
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
    
                        // Only 200 returns a value; 400, 500, 401 and 403 throw typed errors, and
                        // any other code throws a generic ApiException.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The success body is deserialized together with its raw text, using
                            // the merged headers gathered above.
                            var objectResponse_ = await ReadObjectResponseAsync<UserReportSettingsModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 with a body that deserializes to null is treated as an error,
                            // so callers never get a null model back.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The awaited task completes with the deserialized settings model.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The error branches deserialize ErrorModel exactly as in the delete
                            // method, and fall back to the untyped exception when the model is
                            // null.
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
                            // Unexpected codes keep the raw response text. If Content is null, the
                            // exception gets null instead.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed after the body has been consumed or the
                        // exception has been built, on every path.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client survives this call because the flag is still false.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Edit the Report Configuration for the user.
        /// </summary>
        /// <param name="individualId">Identify the user.</param>
        /// <param name="body">Updates the user report configuration.</param>
        /// <returns>Report Configuration updated.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task EditIndividualReportConfigurationAsync(System.Guid individualId, UpdateUserReportSettingsCommand body)
        {
            // Forwards the id and body to the overload that takes a token, supplying the
            // instance-wide token, so cancelling _cancellationTokenSource cancels the edit.
            return EditIndividualReportConfigurationAsync(individualId, body, _cancellationTokenSource.Token);
        }
    }
}

#pragma warning restore  108
