
/*
 * Builds and sends GET requests to report endpoints for an individual through the class's shared
 * HttpClient, and turns each HTTP response into either a typed result or an ApiException. Each
 * request method assembles a relative URL in a StringBuilder, lets PrepareRequest see the request
 * and the builder, sends the request, then merges response and content headers into one dictionary
 * that each thrown exception carries. A 200 body is read through ReadObjectResponseAsync; statuses
 * 400, 401, 403 and 500 are read as ErrorModel; any other status ends in an exception holding the
 * body as a string. Overloads without a token forward to the full method using the token of the
 * class-wide cancellation source.
 */
namespace DorvoVan.UI.API.Clients.ReportService
{
    public partial class ReportServiceClient : global::System.IDisposable
    {
        /// <summary>
        /// Returns the wallet breakdown for one asset of an individual. A null assetId throws
        /// ArgumentNullException before any request is built, while individualId, being a Guid
        /// value, needs no such check. Every non-200 outcome and a null 200 body end in an
        /// exception, so a returned value is never null.
        /// </summary>
        public virtual async global::System.Threading.Tasks.Task<global::DorvoVan.UI.API.Clients.ReportService.AssetHoldingsWalletBreakdownModel> GetAssetHoldingsWalletBreakdownAsync(global::System.Guid individualId, string assetId, global::System.Threading.CancellationToken cancellationToken)
        {
            if (assetId == null)
                throw new global::System.ArgumentNullException("assetId");

            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The Guid goes through ConvertToString with the invariant culture rather than the
            // current one, and is then escaped with Uri.EscapeDataString so any reserved
            // characters in the path segment are percent-encoded.
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/portfolio/asset-holdings/wallet-breakdown");
            // The query string is built as name=value pairs, each followed by '&'. A value that
            // converts to "x y" is escaped to "x%20y", giving "...wallet-breakdown?assetId=x%20y&"
            // before the trailing separator is trimmed.
            urlBuilder_.Append('?');
            urlBuilder_.Append(global::System.Uri.EscapeDataString("assetId")).Append('=').Append(global::System.Uri.EscapeDataString(ConvertToString(assetId, global::System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            // Removes the '&' appended after the last pair. This relies on at least one pair
            // having been appended, which the unconditional assetId pair guarantees.
            urlBuilder_.Length--;
            // The shared _httpClient is used as is. disposeClient_ stays false, so the finally
            // block at the end never disposes a client that the other methods of this class also
            // use.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message is owned here and disposed when the using block ends, after
                // the response has been handled or an exception has left the block.
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    // Only text/plain is asked for in the Accept header. The body is still handed
                    // to ReadObjectResponseAsync for conversion into the requested type.
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // PrepareRequest receives the builder before ToString is called, so any change
                    // it makes to the URL is part of the request. Taking the URL string before
                    // this call would lose those changes.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // The URL starts with "individuals/" and so is relative. With
                    // RelativeOrAbsolute, HttpClient resolves it against its BaseAddress; a client
                    // without a BaseAddress throws when sending it.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                    // ResponseHeadersRead makes SendAsync return once the headers arrive, leaving
                    // the body unread on the connection. The body is read later by
                    // ReadObjectResponseAsync or ReadAsStringAsync, which is why the response must
                    // be disposed in the finally block.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // disposeResponse_ is never set to false, so the response is disposed once
                    // handling ends, whether the method returns or throws.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are separate collections, so they
                        // are merged into one dictionary keyed by header name. A content header
                        // replaces a response header of the same name through the indexer
                        // assignment.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as an int, so codes with no named enum value
                        // still reach the catch-all branch at the end.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.AssetHoldingsWalletBreakdownModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body reads to a null object is rejected with an
                            // ApiException carrying objectResponse_.Text and the merged headers.
                            // Callers can therefore rely on a non-null model.
                            if (objectResponse_.Object == null)
                            {
                                // The last argument includes the request body only when it is
                                // StringContent. These GET requests set no content, so the value
                                // passed is null.
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        {
                            // The statuses 400, 500, 401 and 403 follow one pattern. The body is
                            // read as ErrorModel; if that yields null, a plain ApiException is
                            // thrown; otherwise ApiException<ErrorModel> carries the parsed model
                            // and a fixed message. The checks use exact equality, so their order
                            // never changes which branch runs.
                            if (status_ == 400)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                // A 500 is handled like a 400 but labelled "Server Error".
                                // Statuses such as 502 or 503 do not match here and fall through
                                // to the catch-all.
                                if (status_ == 500)
                                {
                                    var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    // A 401 is labelled "Unauthorized" and, like the other error
                                    // branches, still parses the body as ErrorModel rather than
                                    // relying on the status alone.
                                    if (status_ == 401)
                                    {
                                        var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                        if (objectResponse_.Object == null)
                                        {
                                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    else
                                    {
                                        // 403 is the last named status. Anything else, including
                                        // success codes other than 200 such as 201 or 204, is
                                        // treated as unexpected.
                                        if (status_ == 403)
                                        {
                                            var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                            if (objectResponse_.Object == null)
                                            {
                                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                            }
                                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        else
                                        {
                                            // For unexpected statuses the body is read as a plain
                                            // string instead of a model, and the status goes into
                                            // the message. A 404 gives "The HTTP status code of
                                            // the response was not expected (404)." with the body
                                            // text attached.
                                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Each exception above is built before this runs, so any body it includes
                        // has already been read by the time the response is disposed.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The flag is always false here, so the shared client outlives every call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Uses the token of the class-level _cancellationTokenSource. Cancelling that source
        /// cancels every in-flight call started through token-less overloads, not just this one.
        /// </summary>
        public virtual global::System.Threading.Tasks.Task<global::System.Collections.Generic.ICollection<global::DorvoVan.UI.API.Clients.ReportService.BasicReportInfoDTO>> GetReportsAsync(global::System.Guid individualId)
        {
            return GetReportsAsync(individualId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Lists basic report information for an individual. Unlike the wallet breakdown call, it
        /// has no string argument to validate and no query string, so the builder ends with the
        /// path and no trailing '&amp;' needs trimming.
        /// </summary>
        public virtual async global::System.Threading.Tasks.Task<global::System.Collections.Generic.ICollection<global::DorvoVan.UI.API.Clients.ReportService.BasicReportInfoDTO>> GetReportsAsync(global::System.Guid individualId, global::System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture)));
            // The result has the form "individuals/{escaped guid}/reports/basic-report-info",
            // resolved against the client's BaseAddress when sent.
            urlBuilder_.Append("/reports/basic-report-info");
            var client_ = _httpClient;
            // As in the wallet breakdown call, the shared client is never disposed by this method.
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // PrepareRequest again runs before the URL string is taken, so its edits to
                    // the builder reach the request.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                    // The response returns after its headers arrive, and the body is read
                    // afterwards. The finally block below releases the response on every exit
                    // path.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // The same merge as in the wallet breakdown call: content headers
                        // overwrite same-named response headers.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The 200 body is read as a collection of BasicReportInfoDTO. Only a
                            // null result is rejected, so an empty collection passes the check and
                            // is returned to the caller as is.
                            var objectResponse_ = await ReadObjectResponseAsync<global::System.Collections.Generic.ICollection<global::DorvoVan.UI.API.Clients.ReportService.BasicReportInfoDTO>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        {
                            // Error statuses map exactly as in the wallet breakdown call: a parsed
                            // ErrorModel yields ApiException<ErrorModel>, and a null one yields a
                            // plain ApiException.
                            if (status_ == 400)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                if (status_ == 500)
                                {
                                    var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    if (status_ == 401)
                                    {
                                        var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                        if (objectResponse_.Object == null)
                                        {
                                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    else
                                    {
                                        if (status_ == 403)
                                        {
                                            var objectResponse_ = await ReadObjectResponseAsync<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                            if (objectResponse_.Object == null)
                                            {
                                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                            }
                                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<global::DorvoVan.UI.API.Clients.ReportService.ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        else
                                        {
                                            // Any status not handled above is reported with its
                                            // code in the message and the raw body string, for
                                            // example "(404)" for a missing resource.
                                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // This always runs and disposes the response after a return or a throw.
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
        /// Fetches report details without a caller-supplied token by forwarding to the overload
        /// that takes one. It passes the class-wide cancellation source's token, so cancelling that
        /// source also stops this call.
        /// </summary>
        public virtual global::System.Threading.Tasks.Task<global::DorvoVan.UI.API.Clients.ReportService.ReportResponse> GetReportDetailsAsync(global::System.Guid individualId, global::System.Guid reportId)
        {
            return GetReportDetailsAsync(individualId, reportId, _cancellationTokenSource.Token);
        }
    }
}
