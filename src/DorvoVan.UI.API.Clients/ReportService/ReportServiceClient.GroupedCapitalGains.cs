/*
 * Builds GET requests for two report endpoints of one individual and turns each HTTP reply into
 * either a typed result or an ApiException. GetGroupedCapitalGainsAsync fetches one page of
 * grouped capital gains. GetDistinctCapitalGainsAssetsAsync fetches a collection of asset strings
 * for the same kind of filters, and its shorter overload forwards to the full one with the token
 * of the shared _cancellationTokenSource. Both full methods append escaped path segments and only
 * the non-null query filters to a StringBuilder, pass the request and builder to PrepareRequest,
 * send through the shared _httpClient, merge the response headers, then branch on the status code.
 * Only status 200 with a non-null decoded body returns a value; every other outcome throws.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace DorvoVan.UI.API.Clients.ReportService
{
	#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
	#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
	#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
	#pragma warning disable 612 // Disable "CS0612 '...' is obsolete"
	#pragma warning disable 1573 // Disable "CS1573 Parameter '...' has no matching param tag in the XML comment for ...
	#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member ..."
    public partial class ReportServiceClient 
    {
        /// <summary>Gets grouped ledger events of a specific individual representing a grouped capital gain.</summary>
        /// <param name="individualId">The ID of the individual.</param>
        /// <param name="reportId">The ID of the report.</param>
        /// <param name="startIndex">The start index of the paginated rows to fetch (optional).</param>
        /// <param name="itemCount">The number of rows to fetch (optional).</param>
        /// <param name="sortColumn">The column name to sort by (optional).</param>
        /// <param name="sortOrder">The direction to sort (optional).</param>
        /// <param name="term">The term time (optional).</param>
        /// <param name="assumedZeroBasis">The flag to return only assumed zero basis results (optional).</param>
        /// <param name="assetId">Filter results down to the specified asset ID (optional).</param>
        /// <param name="startingAtMs">The oldest event time (in epoch milliseconds) to retrieve events from (optional).</param>
        /// <param name="endingAtMs">The latest event time (in epoch milliseconds) to retrieve events up until (optional).</param>
        /// <param name="returnType">The return type (optional).</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>A paginated response of grouped capital gains.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<GroupedCapitalGainPaginatedResponse> GetGroupedCapitalGainsAsync(System.Guid individualId, System.Guid reportId, System.Nullable<int> startIndex, System.Nullable<int> itemCount, string sortColumn, System.Nullable<SortOrder> sortOrder, System.Nullable<Term> term, System.Nullable<bool> assumedZeroBasis, string assetId, System.Nullable<long> startingAtMs, System.Nullable<long> endingAtMs, System.Nullable<ReturnType> returnType, System.Threading.CancellationToken cancellationToken)
        {
            // The path is relative, starting with "individuals/" and no leading slash, so the
            // final address depends on a base being available when the request is sent. Both IDs
            // are formatted with the invariant culture and then escaped, so each becomes exactly
            // one path segment.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/")
                .Append("reports/").Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture))).Append("/")
                .Append("grouped-capital-gains");
            // The '?' is always written, even when every filter is null; the decrement after the
            // last filter removes it again in that case.
            urlBuilder_.Append('?');
            // Each optional filter is added only when it is non-null, in a fixed order, and every
            // pair ends with '&' so the next pair can be appended without checking whether one
            // came before. Passing null leaves the parameter out entirely rather than sending an
            // empty value.
            if (startIndex != null) {
                // Keys are plain ASCII names that escaping leaves unchanged. Values go through
                // ConvertToString with the invariant culture, so an integer such as 1000 is
                // written as 1000 with no group separator whatever the machine's locale.
                urlBuilder_.Append(System.Uri.EscapeDataString("startIndex")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startIndex, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (itemCount != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("itemCount")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(itemCount, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // An empty sortColumn is not null, so it still produces "sortColumn=" with an empty
            // value; only null skips the parameter.
            if (sortColumn != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortColumn")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortColumn, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (sortOrder != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("sortOrder")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(sortOrder, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (term != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("term")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(term, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (assumedZeroBasis != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("assumedZeroBasis")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assumedZeroBasis, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // The same null-only rule applies to assetId: an empty string is still sent as
            // "assetId=".
            if (assetId != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // The two time bounds are independent: either, both or neither may be sent, and
            // nothing here checks that startingAtMs is not later than endingAtMs.
            if (startingAtMs != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("startingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (endingAtMs != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("endingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(endingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (returnType != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("returnType")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(returnType, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the single trailing character, which is either the last '&' or the bare '?'.
            // With only itemCount = 50 the builder ends in "grouped-capital-gains?itemCount=50&"
            // and becomes "...?itemCount=50". With no filters, "grouped-capital-gains?" becomes
            // "grouped-capital-gains". Any new query parameter must keep the trailing '&' form, or
            // this trim cuts a real character.
            urlBuilder_.Length--;

            // The method borrows the shared client and never creates its own. disposeClient_ stays
            // false throughout, so the outer finally leaves _httpClient usable for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message is owned by this method. It is disposed at the end of the
                // using block, after the response has been handled and any exception has been
                // built.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Asks for text/plain; the body is still handed to ReadObjectResponseAsync to
                    // be decoded into the expected type.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the builder is turned into a string, so anything
                    // it changes in urlBuilder_ or on request_ takes effect for this send. Moving
                    // the ToString call above it would make builder edits there have no effect.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above. HttpClient needs
                    // either an absolute request URI or a BaseAddress to resolve a relative one
                    // against.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead makes SendAsync return as soon as the headers arrive,
                    // leaving the body unread. That is why the response must stay undisposed until
                    // a branch below has read the body, and is disposed only in the finally. The
                    // token cancels the send itself.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Always true here, so the finally disposes the response on every path,
                    // including thrown exceptions.
                    var disposeResponse_ = true;
                    try
                    {
                        // Collects the response headers into one dictionary, which is passed both
                        // to ReadObjectResponseAsync and to any exception so callers can inspect
                        // the headers after a failure.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        // HttpClient keeps content headers such as Content-Type apart from
                        // response headers. Merging them through the indexer means a key present
                        // in both sets takes the content header's values instead of throwing on a
                        // duplicate.
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as a plain int, so only the exact codes 200, 400,
                        // 500, 401 and 403 get their own handling. Everything else, including
                        // other 2xx codes such as 204, falls to the final branch.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // ReadObjectResponseAsync yields both the decoded Object and the raw
                            // Text. The Text is kept so an exception can carry what the server
                            // actually sent.
                            var objectResponse_ = await ReadObjectResponseAsync<GroupedCapitalGainPaginatedResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body decodes to null is treated as an error, so callers
                            // never receive a null page from this method.
                            if (objectResponse_.Object == null)
                            {
                                // The last argument is the request body only when it is
                                // StringContent. This GET sets no content itself, so the value is
                                // null unless PrepareRequest attached a string body.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            // This is the only successful exit; the finally still disposes the
                            // response before the value reaches the caller.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // For 400 the body is decoded as an ErrorModel, so the caller gets the
                            // server's structured error rather than only a status.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // If the error body decodes to null, a plain ApiException is thrown
                            // instead of ApiException<ErrorModel>, so catch blocks that look only
                            // for the typed form miss this case.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            // The typed exception carries the decoded ErrorModel together with the
                            // status, raw text and headers; the message text only labels the
                            // status.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        if (status_ == 500)
                        {
                            // 500 is handled the same way as 400 and differs only in the message,
                            // so both client and server errors surface as ApiException<ErrorModel>
                            // when the body decodes.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 and 403 follow the same decode-then-throw pattern; they are told
                            // apart only by the status and message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        {
                            // For unlisted codes the body is read as raw text without decoding.
                            // This read is not given the cancellation token, so that token cannot
                            // cancel it. A null Content gives null text.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The status is appended to the message, so a 404 reads "...was not
                            // expected (404).".
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                    }
                    finally
                    {
                        // Runs after the return or throw, so exceptions built above already hold
                        // the body text they need before the response is released.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true in this method, so the shared client is not disposed after a single
                // call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>Gets the list of distinct assets for the list of capital gains of which the supplied filters operate on (without applying the assets filter).</summary>
        /// <param name="individualId">The ID of the individual.</param>
        /// <param name="reportId">The ID of the report.</param>
        /// <param name="term">The term time (optional).</param>
        /// <param name="assumedZeroBasis">The flag to return only capital gains having assumed zero basis results (optional).</param>
        /// <param name="assetId">Filter results down to the specified asset ID (optional).</param>
        /// <param name="startingAtMs">The oldest event time (in epoch milliseconds) to retrieve events from (optional).</param>
        /// <param name="endingAtMs">The latest event time (in epoch milliseconds) to retrieve events up until (optional).</param>
        /// <param name="returnType">The return type (optional).</param>
        /// <returns>A list of distinct assets.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> GetDistinctCapitalGainsAssetsAsync(System.Guid individualId, System.Guid reportId, System.Nullable<Term> term, System.Nullable<bool> isMissingBasis, string assetId, System.Nullable<long> startingAtMs = null, System.Nullable<long> endingAtMs = null, System.Nullable<ReturnType> returnType = null)
        {
            // Forwards by position, so isMissingBasis lands in the assumedZeroBasis parameter of
            // the full overload. The token comes from _cancellationTokenSource, so cancelling that
            // source cancels every call made through this overload. The null defaults leave the
            // time bounds and returnType out of the query.
            return GetDistinctCapitalGainsAssetsAsync(individualId, reportId, term, isMissingBasis, assetId, startingAtMs, endingAtMs, returnType, _cancellationTokenSource.Token);
        }

        /// <summary>Gets the list of distinct assets for the list of capital gains of which the supplied filters operate on (without applying the assets filter).</summary>
        /// <param name="individualId">The ID of the individual.</param>
        /// <param name="reportId">The ID of the report.</param>
        /// <param name="term">The term time (optional).</param>
        /// <param name="assumedZeroBasis">The flag to return only capital gains having assumed zero basis results (optional).</param>
        /// <param name="assetId">Filter results down to the specified asset ID (optional).</param>
        /// <param name="startingAtMs">The oldest event time (in epoch milliseconds) to retrieve events from (optional).</param>
        /// <param name="endingAtMs">The latest event time (in epoch milliseconds) to retrieve events up until (optional).</param>
        /// <param name="returnType">The return type (optional).</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>A list of distinct assets.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> GetDistinctCapitalGainsAssetsAsync(System.Guid individualId, System.Guid reportId, System.Nullable<Term> term, System.Nullable<bool> assumedZeroBasis, string assetId, System.Nullable<long> startingAtMs, System.Nullable<long> endingAtMs, System.Nullable<ReturnType> returnType, System.Threading.CancellationToken cancellationToken)
        {
            // Same URL pattern as the paged method but with the "distinct-capital-gains-assets"
            // segment and no paging or sorting parameters. The query carries only the filters that
            // choose which capital gains the asset list is drawn from.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/")
                .Append("reports/").Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture))).Append("/")
                .Append("distinct-capital-gains-assets");
            // As before, the '?' is written up front and removed by the decrement if no filter is
            // set.
            urlBuilder_.Append('?');
            if (term != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("term")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(term, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Sent under the name "assumedZeroBasis", so the short overload's isMissingBasis
            // argument sets this same query value.
            if (assumedZeroBasis != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("assumedZeroBasis")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assumedZeroBasis, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (assetId != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("assetId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(assetId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (startingAtMs != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("startingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(startingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (endingAtMs != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("endingAtMs")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(endingAtMs, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (returnType != null) {
                urlBuilder_.Append(System.Uri.EscapeDataString("returnType")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(returnType, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Removes the trailing '&' or '?'. With only startingAtMs = 1000 the builder ends in
            // "distinct-capital-gains-assets?startingAtMs=1000&" and becomes
            // "...?startingAtMs=1000".
            urlBuilder_.Length--;

            // Shares _httpClient with the paged method; disposeClient_ is never set true, so the
            // client outlives this call.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // Same hook as in the paged method: PrepareRequest gets the builder before it
                    // is converted, so it can still change the path or query.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // Completion on headers alone again leaves the body unread until a branch
                    // below reads it, which is why the response is disposed only in the finally.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Same header merge as above; the dictionary feeds both decoding and any
                        // thrown exception.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // Same status branching as the paged method; only 200 returns, with the
                        // body decoded as a collection of strings.
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<string>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // Only null is rejected. An empty collection passes this check and is
                            // returned, so callers should treat zero assets as a valid answer.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error bodies for 400, 500, 401 and 403 are decoded as ErrorModel,
                            // exactly as in the paged method.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A null error body yields a plain ApiException, not the typed one.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                        else
                        {
                            // Unlisted statuses, including other 2xx codes, give a plain
                            // ApiException with the raw body text. A null Content leaves that text
                            // null.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, (request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null));
                        }
                    }
                    finally
                    {
                        // Always true, so the response is released on every exit path after its
                        // body has been read.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Stays false, so the shared client is left open for other calls.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    }
}
