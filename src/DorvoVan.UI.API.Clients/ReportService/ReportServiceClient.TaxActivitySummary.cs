
/*
 * Calls report endpoints of a remote HTTP API for one individual and turns each response into a
 * typed result or an exception. Each request method builds a relative URL in a StringBuilder,
 * hands the request and the builder to PrepareRequest, sends it through the shared _httpClient and
 * then branches on the status code. A 200 response is deserialized by ReadObjectResponseAsync into
 * the result type. Responses with 400, 401, 403 or 500 are deserialized into ErrorModel and thrown
 * as ApiException<ErrorModel>, and any other status is thrown as ApiException with the raw body
 * text. Overloads without a token pass the token of the class's _cancellationTokenSource, so
 * cancelling that source cancels calls made through them.
 */
namespace DorvoVan.UI.API.Clients.ReportService
{
    public partial class ReportServiceClient : System.IDisposable
    {
        /// <summary>Gets a report's total value for a given individual</summary>
        /// <returns>Returns report's total value</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<TotalValueResult> GetTotalValueAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
        {
            // The path is relative and has no leading slash. When the HttpClient BaseAddress ends
            // in a slash, the path is appended to that address rather than replacing the address's
            // own path. Both ids go through invariant-culture conversion and EscapeDataString, so
            // each one lands in a single path segment.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/total-value");

            // The shared client is borrowed, not owned. disposeClient_ stays false, so the outer
            // finally block never disposes it and the client remains usable for later calls on
            // this instance.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only text/plain is advertised in the Accept header; parsing the body is left
                    // to ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ becomes part of the final URI. Moving the
                    // ToString call above this line would drop those changes.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets a relative path stand as it is; HttpClient resolves
                    // it against its BaseAddress when the request is sent.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // With ResponseHeadersRead the await finishes as soon as the headers arrive,
                    // and the body is read later from the stream. The response therefore holds its
                    // connection until it is disposed in the finally block below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are copied first and content headers are then written
                        // over them, so a key present in both ends up with the content header's
                        // values. This merged map is passed to every body read and every exception
                        // below.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Casting the status enum to int lets codes that have no named
                        // HttpStatusCode member still reach the fallback branch with their numeric
                        // value.
                        int status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 body that deserializes to null is not returned; it becomes an
                            // ApiException carrying the raw text. Callers can therefore rely on a
                            // non-null TotalValueResult whenever the method returns.
                            var objectResponse_ = await ReadObjectResponseAsync<TotalValueResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error statuses are read as ErrorModel. If that read yields null, a
                            // plain ApiException is thrown instead of the typed one, so a handler
                            // that catches only ApiException<ErrorModel> will not see such
                            // responses.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The exception carries the status, the raw response text, the merged
                            // headers and the parsed ErrorModel. The request body text is added
                            // only when the request content is StringContent; otherwise null is
                            // passed.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // A 500 response takes the same path as a 400 but is labelled Server
                            // Error. The order of the 400, 500, 401 and 403 checks does not change
                            // the outcome, because the codes are distinct.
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
                            // A 401 response is handled exactly like the other error codes, under
                            // the label Unauthorized.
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
                            // A 403 response follows the same pattern, under the label Forbidden.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Every other status lands here, including 2xx codes other than 200
                            // such as 204. The body is read as plain text, or left null when there
                            // is no content, and the numeric code is put into the message.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Nothing in this method clears disposeResponse_, so the response is
                        // disposed on every exit, whether a result is returned or an exception is
                        // thrown.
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

        /// <summary>Gets a asset's missingBasisSummary for a given individual</summary>
        /// <returns>Returns missing basis summary</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<MissingBasisSummaryResult> GetMissingBasisSummaryAsync(System.Guid individualId, string assetId)
        {
            // Forwards to the token overload with the token of the class-wide
            // _cancellationTokenSource. The call can then be cancelled only by cancelling that
            // shared source.
            return GetMissingBasisSummaryAsync(individualId, assetId, _cancellationTokenSource.Token);
        }

        /// <summary>Gets a asset's missingBasisSummary for a given individual</summary>
        /// <returns>Returns missing basis summary</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<MissingBasisSummaryResult> GetMissingBasisSummaryAsync(System.Guid individualId, string assetId, System.Threading.CancellationToken cancellationToken)
        {
            // The individual id goes into the path as in GetTotalValueAsync, while the optional
            // asset filter goes into the query string.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/missing-basis-summary");
            // The '?' is always appended, and each parameter that is present is followed by '&'.
            // The Length-- below then removes whichever of those two characters came last.
            urlBuilder_.Append('?');
            if (assetId != null)
            {
                // A null assetId leaves the parameter out entirely; any other value is written as
                // assetId= followed by its escaped form. EscapeDataString turns a space into %20
                // and '&' into %26, so the value cannot split the query.
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character of the builder. With assetId null, the builder ends in
            // "missing-basis-summary?" and the '?' is removed. With assetId "x", it ends in
            // "missing-basis-summary?assetId=x&" and the '&' is removed, leaving
            // "missing-basis-summary?assetId=x".
            urlBuilder_.Length--;

            // Client ownership, request setup and status dispatch from here on match
            // GetTotalValueAsync; only the result type read on 200 differs.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // The builder passed here already holds the trimmed query string, so
                    // PrepareRequest sees the final query.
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

                        int status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // On a 200 response the body is read as MissingBasisSummaryResult. A
                            // null result is thrown as an ApiException with the raw text instead
                            // of being returned.
                            var objectResponse_ = await ReadObjectResponseAsync<MissingBasisSummaryResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error codes 400, 500, 401 and 403 are read as ErrorModel. A null
                            // model gives a plain ApiException, and a parsed one gives
                            // ApiException<ErrorModel> labelled by status.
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
                            // Any status not matched above, including other success codes, is
                            // raised here with the raw body text, or null when there is no
                            // content.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed on every exit, because no path in this method
                        // sets disposeResponse_ to false.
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

        /// <summary>Gets tax activity summaries for a given individual</summary>
        /// <returns>Returns tax activity summaries</returns>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TaxActivitySummaryResponse>> GetTaxActivitySummaryAsync(System.Guid individualId)
        {
            // Forwards with the token of the shared _cancellationTokenSource, like the other
            // token-less overload, so cancelling that source also cancels this call.
            return GetTaxActivitySummaryAsync(individualId, _cancellationTokenSource.Token);
        }
    }
}
