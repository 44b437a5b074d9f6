/*
 * Sends GET requests to the report service for one individual's report and turns each HTTP
 * response into either a typed result or an ApiException. Each public operation has a short
 * overload that forwards to a full overload using the shared token from _cancellationTokenSource.
 * The full overload builds a relative URL in a StringBuilder and hands it to PrepareRequest before
 * the URL text is read. It then sends the request through the shared _httpClient and sorts the
 * response by status code, deserializing bodies through ReadObjectResponseAsync. The client is
 * never disposed here, but each response is.
 */
namespace DorvoVan.UI.API.Clients.ReportService {
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using System.Linq;
    
    // ReSharper disable PossiblyMistakenUseOfParamsMethod
    // ReSharper disable InconsistentNaming
    // ReSharper disable RedundantNameQualifier
    // ReSharper disable RedundantOverload
    // ReSharper disable RedundantCast
    // ReSharper disable PartialTypeWithSinglePart
    // ReSharper disable PartialMethodWithSinglePart
    // ReSharper disable RedundantNameQualifier
    // ReSharper disable UseNameofExpression
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended." when an extension method extends a dto with the same name.
#pragma warning disable 1591 // Disable missing XML comments warnings for auto-generated code

    /// <summary>
    /// Auto-generated from the OpenAPI specification v.0.0.0.0
    /// </summary>
    public partial class ReportServiceClient : System.IDisposable
    {
        /// <summary>
        /// Passes the shared _cancellationTokenSource token, so cancelling that source cancels
        /// every call made through these short overloads at once.
        /// </summary>
        public virtual System.Threading.Tasks.Task<CapitalGainsWithWarningImpactResponse> GetCapitalGainsWithWarningImpactAsync(System.Guid individualId, System.Guid reportId)
        {
            return GetCapitalGainsWithWarningImpactAsync(individualId, reportId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Gets the capital gains warning impact result.
        /// </summary>
        /// <returns>
        /// Returns the capital gains warning impact for every changed record.
        /// </returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException"> A server side error occurred.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Bad Request. Thrown if reportId is invalid.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Server Error.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Unauthorized.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Forbidden.</exception>
        public virtual async System.Threading.Tasks.Task<CapitalGainsWithWarningImpactResponse> GetCapitalGainsWithWarningImpactAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
        {
            // The path stays relative, for example
            // "individuals/{id}/reports/{id}/capital-gains-with-warning-impact", so it is resolved
            // against whatever base the HttpClient or PrepareRequest supplies.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Each Guid is formatted with the invariant culture and then percent-escaped, so the
            // path segment does not depend on the current thread culture.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/capital-gains-with-warning-impact");

            // The shared client is borrowed, not owned. With disposeClient_ left false, the
            // finally block below never disposes it, and later calls can reuse it.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only text/plain is listed in Accept, yet success and error bodies are still
                    // passed to ReadObjectResponseAsync for deserialization.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before urlBuilder_.ToString(), so any change it makes to
                    // the builder still reaches the final URI. Moving this call after the ToString
                    // would drop those changes.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above. HttpClient
                    // combines a relative request URI with its BaseAddress and throws
                    // InvalidOperationException if no base address is set.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // ResponseHeadersRead makes SendAsync return as soon as the headers arrive,
                    // leaving the body as an unread stream. That is why the response has to be
                    // disposed in the finally block even when a read or throw happens first.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Always true here, so every path out of the try block disposes the response.
                    var disposeResponse_ = true;
                    try
                    {
                        // Collects the response headers first and then the content headers. If a
                        // key appears in both, the content header value overwrites the response
                        // header value in the dictionary passed to exceptions.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is handled as a plain int, so any code not matched by the
                        // branches below falls into the final else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 is the only status that returns normally. The body is
                            // deserialized into the expected response type through the shared
                            // ReadObjectResponseAsync helper.
                            var objectResponse_ = await ReadObjectResponseAsync<CapitalGainsWithWarningImpactResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A body that deserializes to null (for example the literal "null" or
                            // an empty body) is treated as an error. The call throws an untyped
                            // ApiException carrying the raw text instead of returning null to the
                            // caller.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // For 400, 500, 401 and 403 the body is read as an ErrorModel. The
                            // branches differ only in the message string passed to the exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The request body text is included only when the request content is a
                            // StringContent. For this GET no content is set here, so null is
                            // passed unless PrepareRequest added some.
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
                            // For any status without a branch (a redirect or 404, for example),
                            // the raw body is read as text without deserializing. It is null when
                            // there is no content.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The unexpected status code is embedded in the message, for example
                            // "The HTTP status code of the response was not expected (404).", and
                            // the raw body goes into the exception.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Runs after a return or a throw, so the streamed response is released on
                        // every exit path.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true in this method, so the shared _httpClient survives the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// assetId has no default and must be passed, even if null. The two timestamps default to
        /// null, which leaves them out of the query string entirely.
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> GetDistinctClosingPositionsAssetsAsync(System.Guid individualId, System.Guid reportId, string assetId, System.Nullable<long> startingAtMs = null, System.Nullable<long> endingAtMs = null)
        {
            // Forwards every filter unchanged and adds the shared cancellation token.
            return GetDistinctClosingPositionsAssetsAsync(individualId, reportId, assetId, startingAtMs, endingAtMs, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Gets the distinct closing positions assets.
        /// </summary>
        /// <param name="assetId">The optional asset ID to filter by.</param>
        /// <param name="startingAtMs">The optional start timestamp for closing positions time range.</param>
        /// <param name="endingAtMs">The optional end timestamp for closing positions time range.</param>
        /// <returns>
        /// Returns the distinct assets list of closing positions.
        /// </returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException"> A server side error occurred.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Bad Request. Thrown if reportId is invalid.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Server Error.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Unauthorized.</exception>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException&lt;ErrorModel&gt;"> Forbidden.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> GetDistinctClosingPositionsAssetsAsync(System.Guid individualId, System.Guid reportId, string assetId, System.Nullable<long> startingAtMs, System.Nullable<long> endingAtMs, System.Threading.CancellationToken cancellationToken)
        {
            // Builds the path the same way as the capital-gains call, ending in
            // "/distinct-closing-positions-assets" and followed by an optional query string.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/reports/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/distinct-closing-positions-assets");
            // The '?' is added unconditionally. The Length-- below removes it again when no query
            // parameter is set.
            urlBuilder_.Append('?');
            // Only a null assetId is skipped. An empty string still adds "assetId=" with no value.
            if (assetId != null)
            {
                // Each parameter is written as escaped name, '=', escaped value and a trailing
                // '&'. The trailing '&' is trimmed once after the last parameter.
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // The millisecond values are formatted with the invariant culture. For example, 1000
            // becomes "startingAtMs=1000" with no group separators.
            if (startingAtMs != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("startingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (endingAtMs != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("endingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(endingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Removes the last character, which is either the trailing '&' or the lone '?'. With
            // assetId "A1" and startingAtMs 1000, the query becomes
            // "?assetId=A1&startingAtMs=1000". With all filters null, no '?' is left at all.
            urlBuilder_.Length--;

            // As in the capital-gains call, the shared client is borrowed and never disposed here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // Called after the query string is complete, so PrepareRequest sees, and may
                    // change, the full URL including its parameters.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // The body is streamed, so the response must stay undisposed until
                    // ReadObjectResponseAsync has finished reading it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers overwrite response headers that share the same key.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // Only 200 yields a result. Every other status leads to a thrown
                        // ApiException or ApiException<ErrorModel>.
                        if (status_ == 200)
                        {
                            // The body is expected to be a JSON array of strings and is returned
                            // as an ICollection<string>.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<string>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A null deserialization result throws instead of returning, so
                            // callers never receive a null collection. An empty array still
                            // returns normally as an empty collection.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error statuses 400, 500, 401 and 403 share this pattern. An
                            // ErrorModel that deserializes to null falls back to an untyped
                            // ApiException, and otherwise the typed exception carries the model.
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
                            // Unmatched statuses keep the raw body text, or null when the response
                            // has no content, for diagnosis.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Releases the streamed response whether the method returned or threw.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Stays false, so the shared client outlives this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// startIndex, itemCount, sortColumn, sortOrder and assetId must all be passed, though they
        /// may be null. Only the two timestamps have defaults.
        /// </summary>
        public virtual System.Threading.Tasks.Task<AssetClosingPositionDtoPaginatedResponse> GetClosingPositionsAsync(System.Guid individualId, System.Guid reportId, System.Nullable<int> startIndex, System.Nullable<int> itemCount, string sortColumn, System.Nullable<SortOrder> sortOrder, string assetId, System.Nullable<long> startingAtMs = null, System.Nullable<long> endingAtMs = null)
        {
            // Forwards all paging, sorting and filter arguments unchanged, adding the shared token
            // from _cancellationTokenSource.
            return GetClosingPositionsAsync(individualId, reportId, startIndex, itemCount, sortColumn, sortOrder, assetId, startingAtMs, endingAtMs, _cancellationTokenSource.Token);
        }
    }
}
