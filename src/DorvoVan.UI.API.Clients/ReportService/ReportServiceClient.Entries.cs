/*
 * Part of a partial HTTP client class that reads report data for an individual through GET
 * endpoints. Each request method builds a relative URL from escaped path segments and whichever
 * optional query parameters are non-null, then sends it through the shared `_httpClient`. Its
 * status-code ladder returns the deserialized payload on 200. On 400, 500, 401 and 403 it reads an
 * `ErrorModel` and throws `ApiException<ErrorModel>`, and on any other status it throws a plain
 * `ApiException` carrying the raw body. The overloads without a `CancellationToken` forward to the
 * token-taking overload, passing the token of the instance-wide `_cancellationTokenSource`.
 */
#nullable enable

namespace DorvoVan.UI.API.Clients.ReportService
{

    public partial class ReportServiceClient
    {
        /// <param name="assetId" optional="true">Optional filter by asset ID</param>
        /// <param name="startingAtMs" optional="true">Optional filter for closings at or after this Unix epoch millisecond timestamp. Note that COS entries closed during a year won't appear in a query until the report at the end of that year is generated.</param>
        /// <param name="endingAtMs" optional="true">Optional filter for closings at or before this Unix epoch millisecond timestamp. Note that COS entries closed during a year won't appear in a query until the report at the end of that year is generated.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<AssetClosingPositionDtoPaginatedResponse> GetClosingPositionsAsync(System.Guid individualId, System.Guid reportId, int? startIndex, int? itemCount, string? sortColumn, SortOrder? sortOrder, string? assetId, long? startingAtMs, long? endingAtMs, System.Threading.CancellationToken cancellationToken)
        {
            // The URL is built as a relative path with no base address, which the
            // `RelativeOrAbsolute` kind at URI construction accepts. Both IDs are formatted with
            // the invariant culture and then escaped, so the path text does not depend on the
            // calling thread's culture.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/closing-positions");
            // The `?` is always appended, and each parameter that is present adds "name=value&".
            // The single trailing character is removed after the last parameter, which keeps the
            // query well formed however many filters are set.
            urlBuilder_.Append('?');
            // Only null omits a parameter; a value of 0 is still sent. For example, `startIndex` 0
            // with `itemCount` 25 yields "?startIndex=0&itemCount=25&" before the trailing `&` is
            // trimmed.
            if (startIndex != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("startIndex")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startIndex, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (itemCount != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("itemCount")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(itemCount, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // `sortColumn` is passed as free text and escaped, so a column name containing spaces
            // or `&` cannot break into another query parameter. An empty string is not null, so it
            // is sent as "sortColumn=".
            if (sortColumn != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortColumn")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortColumn, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (sortOrder != null)
            {
                // The server receives whatever string `ConvertToString` produces for the
                // `SortOrder` value, so changing how that helper renders enums changes this query.
                urlBuilder_.Append(System.Uri.EscapeDataString("sortOrder")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortOrder, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (assetId != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Both time bounds are Unix epoch milliseconds held as `long`. They are formatted with
            // the invariant culture so the number is sent as plain digits, and either bound may be
            // sent without the other.
            if (startingAtMs != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("startingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (endingAtMs != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("endingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(endingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // This drops the last character, which is either the final `&` or, when no parameter
            // was set, the lone `?`. With no filters,
            // "individuals/{id}/reports/{id}/closing-positions?" becomes the bare path.
            urlBuilder_.Length--;

            // The client is the shared instance field, and `disposeClient_` stays false. The outer
            // `finally` therefore never disposes it, and later calls can reuse the same
            // `HttpClient`.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request lives until all response handling inside this block finishes, so its
                // URI, headers and content can still be read when an exception is built.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The Accept header asks for `text/plain`, and the body is still handed to
                    // `ReadObjectResponseAsync` for deserialization regardless of the declared
                    // type.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // `PrepareRequest` receives the builder before it is turned into a string. Any
                    // edits it makes to the URL are therefore included, whereas edits made after
                    // `ToString` would be lost.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // With `ResponseHeadersRead`, the call completes once the headers arrive and
                    // the body is read later by the deserializer or `ReadAsStringAsync`. That is
                    // why the response must stay undisposed until the status handling below is
                    // done. Cancelling the token can abort both the send and the later body reads
                    // that receive it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // The flag is never cleared here, so the `finally` disposes the response on
                    // every exit path, including each throw below.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary. The
                        // indexer assignment lets a content header overwrite a response header of
                        // the same name instead of throwing on a duplicate key.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as an `int`, so codes without a named
                        // `HttpStatusCode` member still reach the final fallback branch.
                        var status_ = (int)response_.StatusCode;
                        // Only 200 returns a value; every other branch ends in a throw, so callers
                        // get either a non-null payload or an `ApiException`.
                        if (status_ == 200)
                        {
                            // A 200 whose body deserializes to no object is still treated as an
                            // error below, so a successful return is never null.
                            var objectResponse_ = await ReadObjectResponseAsync<AssetClosingPositionDtoPaginatedResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // The request body is attached to the exception only when it is
                                // `StringContent`. This GET sets no content, so the test on a null
                                // `Content` is false and null is passed.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The 400, 500, 401 and 403 branches all parse the body as
                            // `ErrorModel`. If that parse yields nothing, they throw a plain
                            // `ApiException` with the raw text instead of the typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            // The typed exception carries the parsed `ErrorModel` and the raw text
                            // together, so a catch block can read structured error fields while
                            // keeping the original body.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        if (status_ == 500)
                        {
                            // For 500 the same `ErrorModel` parsing applies; only the message text
                            // "Server Error" distinguishes it from the 400 branch.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        if (status_ == 401)
                        {
                            // A 401 is reported as an exception like any other error status; the
                            // method makes no retry or re-authentication attempt.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        if (status_ == 403)
                        {
                            // A 403 follows the same pattern, with the message "Forbidden".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        {
                            // Any status not matched above, such as 404 or 204, is not
                            // deserialized. The raw body is read as text, or left null when there
                            // is no content, and the status number is embedded in the message.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                    }
                    finally
                    {
                        // This runs after the return or the throw has been decided, so the body
                        // has already been fully consumed before the response is released.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // `disposeClient_` is false, so this branch does not run and the shared client
                // outlives the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Retrieves COS entries from a report
        /// </summary>
        /// <param name="classifications" optional="true">Optional list of outgoing entry classifications to filter by</param>
        /// <param name="classification" optional="true">Optional outgoing entry classification to filter by</param>
        /// <param name="startIndex">Optional starting index for the pagination request.</param>
        /// <param name="itemCount">Optional number of items to return per page.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<OutgoingEntryPaginatedResponse> GetOutgoingEntriesAsync(System.Guid individualId, System.Guid reportId, System.Collections.Generic.IEnumerable<int>? classifications, int? subClass, int? startIndex, int? count)
        {
            // This forwards `subClass` as the single `classification` filter and `count` as
            // `itemCount`. It uses the token of `_cancellationTokenSource`, which is shared by the
            // whole client instance, so cancelling that source cancels every pending call made
            // through overloads like this one.
            return GetOutgoingEntriesAsync(individualId, reportId, classifications, subClass, startIndex, count, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Retrieves COS entries from a report
        /// </summary>
        /// <param name="classifications" optional="true">Optional list of outgoing entry classifications to filter by</param>
        /// <param name="classification" optional="true">Optional outgoing entry classification to filter by</param>
        /// <param name="startIndex">Optional starting index for the pagination request.</param>
        /// <param name="itemCount">Optional number of items to return per page.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<OutgoingEntryPaginatedResponse> GetOutgoingEntriesAsync(System.Guid individualId, System.Guid reportId, System.Collections.Generic.IEnumerable<int>? classifications, int? classification, int? startIndex, int? itemCount, System.Threading.CancellationToken cancellationToken)
        {
            // The URL is built the same way as for closing positions, but targets the
            // outgoing-entries segment and has no sort or date parameters.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/outgoing-entries");
            urlBuilder_.Append('?');
            // Each element of `classifications` becomes its own repeated key. For example, [1, 3]
            // adds "classifications=1&classifications=3&". An empty sequence adds nothing, and
            // null skips the loop, so the server receives no list filter in either case.
            if (classifications != null)
            {
                foreach (var item_ in classifications)
                {
                    urlBuilder_.Append(System.Uri.EscapeDataString("classifications")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(item_, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                }
            }
            // The single `classification` parameter is independent of the list, and both are sent
            // if both are given. How the server combines them is decided on the server side.
            if (classification != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("classification")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(classification, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (startIndex != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("startIndex")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startIndex, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (itemCount != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("itemCount")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(itemCount, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // This trims the trailing `&`, or the `?` when no filters were set, exactly as in the
            // closing-positions request.
            urlBuilder_.Length--;

            // As before, the shared client is borrowed and never disposed by this method.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // `PrepareRequest` sees the builder before the URL string is fixed, so its
                    // changes reach the request.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion means the response body is read later inside the
                    // `try` block, before the `finally` disposes the response.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers overwrite response headers of the same name, giving
                        // exceptions a single merged header view.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // The 200 branch deserializes an `OutgoingEntryPaginatedResponse`; a null
                        // result becomes an exception, so the method never returns null.
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<OutgoingEntryPaginatedResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error bodies for 400 are parsed as `ErrorModel`. If the parse yields
                            // nothing, a plain `ApiException` with the raw text is thrown instead
                            // of the typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        if (status_ == 500)
                        {
                            // A 500 uses the same `ErrorModel` handling, differing only in its
                            // "Server Error" message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        if (status_ == 401)
                        {
                            // A 401 throws immediately with the parsed error and is not retried.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        if (status_ == 403)
                        {
                            // A 403 throws with the message "Forbidden" and the parsed
                            // `ErrorModel`.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                        else
                        {
                            // Other statuses fall through to a generic exception holding the raw
                            // response text and the numeric status in its message.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers,
                                            !(request_.Content is System.Net.Http.StringContent)
                                                ? null 
                                                : await request_.Content.ReadAsStringAsync().ConfigureAwait(false));
                        }
                    }
                    finally
                    {
                        // Because `disposeResponse_` is always true, the response is released on
                        // every path once handling ends.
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
        /// Retrieves incoming entries from a report
        /// </summary>
        /// <param name="classifications" optional="true">Optional list of incoming entry classifications to filter by</param>
        /// <param name="classification" optional="true">Optional incoming entry classification to filter by</param>
        /// <param name="startIndex" optional="true">Optional starting index for the pagination request.</param>
        /// <param name="itemCount" optional="true">Optional number of items to return per page.</param>
        /// <param name="sortColumn" optional="true">Optional name of column to sort by.</param>
        /// <param name="sortOrder" optional="true">Optional sort order.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<IncomingEntryPaginatedResponse> GetIncomingEntriesAsync(System.Guid individualId, System.Guid reportId, System.Collections.Generic.IEnumerable<int>? classifications, int? classification, int? startIndex, int? itemCount, string? sortColumn, SortOrder? sortOrder)
        {
            // This overload supplies the instance-wide token and forwards all filters, paging
            // values and sort settings unchanged to the overload that takes a `CancellationToken`.
            return GetIncomingEntriesAsync(individualId, reportId, classifications, classification, startIndex, itemCount, sortColumn, sortOrder, _cancellationTokenSource.Token);
        }
    }

}

#nullable restore
