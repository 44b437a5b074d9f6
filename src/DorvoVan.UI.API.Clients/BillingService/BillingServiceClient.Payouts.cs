/*
 * Calls billing HTTP endpoints for promoters and their payouts: updating and deleting a promoter,
 * listing payouts with optional filters, requesting a payout, and forwarding a referral-email
 * call. Each full async method builds a relative URL in a StringBuilder from an escaped userId,
 * fills an HttpRequestMessage, and calls PrepareRequest with the client, request and builder
 * before the URI is fixed. It then sends through the shared _httpClient and maps the status code
 * to a return value or an ApiException. The overloads without a token pass the token of the shared
 * _cancellationTokenSource. The header merging, response disposal and error mapping are written
 * out the same way in each full method, so a change to one of them usually belongs in all of them.
 */
namespace DorvoVan.UI.API.Clients.BillingService
{
	public partial class BillingServiceClient : System.IDisposable
	{
	    /// <summary>
	    /// Sends a PATCH to billing/promoters/{userId} with body as JSON and returns the Promoter
	    /// the server sends back on 200. Every other status ends in an ApiException: 400, 401, 403
	    /// and 500 try to attach a parsed ErrorModel, and any other code carries the raw text. The
	    /// steps run in a fixed order: URL segments, request setup, PrepareRequest, and only then
	    /// the URI built from the builder.
	    /// </summary>
	    public virtual async System.Threading.Tasks.Task<Promoter> UpdatePromoterAsync(string userId, UpdatePromoterCommand body, System.Threading.CancellationToken cancellationToken)
	    {
	        // userId is the only argument checked. body is not checked, so a null body is
	        // serialized by Json.NET as the JSON literal null and still sent.
	        if (userId == null)
	            throw new System.ArgumentNullException("userId");
	        
	        // The path has no scheme or host, and UriKind.RelativeOrAbsolute below accepts it as a
	        // relative URI, so the full address comes from whatever base the client or
	        // PrepareRequest supplies.
	        var urlBuilder_ = new System.Text.StringBuilder();
	        urlBuilder_.Append("billing/promoters/");
	        // ConvertToString with the invariant culture turns the value into text.
	        // EscapeDataString then keeps the ID inside a single path segment: "a b/c" becomes
	        // "a%20b%2Fc", so a slash in an ID cannot change which route is called.
	        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
	
	        // This is the shared instance field, not a new client, so state held on it, such as
	        // default request headers, is seen by every method here.
	        var client_ = _httpClient;
	        var disposeClient_ = false;
	        try
	        {
	            // The using block disposes the request, and its content with it, once the response
	            // has been handled or an exception leaves the block.
	            using (var request_ = new System.Net.Http.HttpRequestMessage())
	            {
	                // The JsonSerializerSettings held in _settings decide the shape of the JSON
	                // that is sent.
	                var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
	                // Replacing ContentType after construction drops the text/plain; charset=utf-8
	                // type that StringContent sets by default. The header becomes application/json
	                // with no charset parameter, and the bytes stay UTF-8.
	                content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
	                request_.Content = content_;
	                request_.Method = new System.Net.Http.HttpMethod("PATCH");
	                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
	                
	                // PrepareRequest runs before the builder is turned into a string, so anything
	                // it appends to or changes in urlBuilder_ ends up in the request URI. Calling
	                // it after ToString would lose those changes.
	                PrepareRequest(client_, request_, urlBuilder_);
	
	                var url_ = urlBuilder_.ToString();
	                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
	
	                // ResponseHeadersRead makes SendAsync finish as soon as the headers arrive and
	                // leaves the body unread. The response must therefore stay undisposed until
	                // the chosen branch has read it, which is why disposal waits for the finally
	                // block.
	                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
	                // This is set to true and not changed in this method, so the finally below
	                // disposes the response on every path, including each throw.
	                var disposeResponse_ = true;
	                try
	                {
	                    // Gathers the response headers into one dictionary keyed by header name.
	                    // It is passed to the reader and to every ApiException so callers can
	                    // inspect them.
	                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
	                    if (response_.Content != null && response_.Content.Headers != null)
	                    {
	                        // Content headers such as Content-Type are added through the indexer.
	                        // A name present in both sets therefore ends with the content header's
	                        // values instead of raising a duplicate-key error.
	                        foreach (var item_ in response_.Content.Headers)
	                            headers_[item_.Key] = item_.Value;
	                    }
	                    
	                    // Casting the status enum to int lets any code be compared and quoted in
	                    // the unexpected-status message, including codes that HttpStatusCode has
	                    // no name for.
	                    var status_ = (int)response_.StatusCode;
	                    // The branches test 200 first, then 400, 500, 401 and 403. Each tests one
	                    // exact value, so their order does not change which branch runs.
	                    if (status_ == 200)
	                    {
	                        // The 200 body is parsed as a Promoter. objectResponse_.Text holds the
	                        // raw body, and the exception below carries it so a caller can see
	                        // what arrived.
	                        var objectResponse_ = await ReadObjectResponseAsync<Promoter>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        // A 200 that parses to null is turned into an ApiException, so a
	                        // successful return from this method is never null.
	                        if (objectResponse_.Object == null)
	                        {
	                            // The last argument reads the request body back. For this PATCH
	                            // the content is a StringContent, so the serialized JSON that was
	                            // sent is attached to the exception.
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        return objectResponse_.Object;
	                    }
	                    else
	                    if (status_ == 400)
	                    {
	                        // On 400 the body is read as an ErrorModel, so the caller gets
	                        // structured error details inside ApiException<ErrorModel>.
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        // If no ErrorModel can be read, a plain ApiException with the raw text
	                        // is thrown instead. A caller that catches only
	                        // ApiException<ErrorModel> does not catch this case.
	                        if (objectResponse_.Object == null)
	                        {
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        // Only the message string differs between the 400, 500, 401 and 403
	                        // branches. The arguments passed to the exception are the same in
	                        // each.
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    if (status_ == 500)
	                    {
	                        // The 500, 401 and 403 branches repeat the 400 steps exactly: read an
	                        // ErrorModel, throw a plain ApiException if it is null, otherwise
	                        // throw the typed one. Handling a new status code the same way needs
	                        // the same three steps.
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
	                        // Any other status falls through to here, for example 404. The body is
	                        // kept as plain text and not parsed, and the message becomes "The HTTP
	                        // status code of the response was not expected (404).". Content is
	                        // null-checked first, so a response without content gives null text.
	                        var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                }
	                finally
	                {
	                    // Runs whether the branch returned or threw, so the response and the
	                    // connection holding its body are released in every case.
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
	    ///     Delete a promoter by ID.
	    /// </summary>
	    /// <returns>
	    ///     The promoter that was deleted; null, as a 204 carries no body.
	    /// </returns>
	    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
	    public virtual System.Threading.Tasks.Task<Promoter> DeletePromoterAsync(string userId)
	    {
	        // Uses the token of the shared _cancellationTokenSource. Cancelling that source
	        // cancels every pending call made through these token-less overloads at once.
	        return DeletePromoterAsync(userId, _cancellationTokenSource.Token);
	    }
	    
	    /// <summary>
	    ///     Delete a promoter by ID.
	    /// </summary>
	    /// <returns>
	    ///     The promoter that was deleted; null, as a 204 carries no body.
	    /// </returns>
	    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
	    public virtual async System.Threading.Tasks.Task<Promoter> DeletePromoterAsync(string userId, System.Threading.CancellationToken cancellationToken)
	    {
	        if (userId == null)
	            throw new System.ArgumentNullException("userId");
	        
	        // The path is the same as for the PATCH above. Only the HTTP method tells the server
	        // which action to take.
	        var urlBuilder_ = new System.Text.StringBuilder();
	        urlBuilder_.Append("billing/promoters/");
	        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
	
	        var client_ = _httpClient;
	        var disposeClient_ = false;
	        try
	        {
	            using (var request_ = new System.Net.Http.HttpRequestMessage())
	            {
	                // No content is set for DELETE, so request_.Content stays null. Each
	                // ApiException below therefore gets null for the request-body argument.
	                request_.Method = new System.Net.Http.HttpMethod("DELETE");
	                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
	                
	                // The same ordering rule as in UpdatePromoterAsync applies: PrepareRequest
	                // must see the builder before ToString turns it into the URI.
	                PrepareRequest(client_, request_, urlBuilder_);
	
	                var url_ = urlBuilder_.ToString();
	                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
	
	                // The response stays open after SendAsync until the branch below has read what
	                // it needs. The finally block then closes it.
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
	                    // Only 204 counts as success here. A 200 from the server falls through to
	                    // the unexpected-status branch and throws, even if it carries a promoter.
	                    if (status_ == 204)
	                    {
	                        // A 204 has no body, so the promoter read from it is null.
	                        var objectResponse_ = await ReadObjectResponseAsync<Promoter>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        // Unlike the 200 branches in the other methods, no null check guards
	                        // this return, so a null result passes straight to the caller.
	                        return objectResponse_.Object;
	                    }
	                    else
	                    if (status_ == 400)
	                    {
	                        // The handling of 400, 500, 401 and 403 matches UpdatePromoterAsync,
	                        // except that the attached request body is null because DELETE has no
	                        // content.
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
	                        // Content is checked for null before reading, so an unexpected status
	                        // with no content gives an exception whose response text is null.
	                        var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                }
	                finally
	                {
	                    // Disposes the response on every path out of the status branches,
	                    // including each throw.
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
	    ///     Retrieves all payouts that optionally match the specified parameters, or all payouts if otherwise.
	    /// </summary>
	    /// <returns>
	    ///     An collection of matching payouts.
	    /// </returns>
	    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
	    public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Payout>> GetPayoutsAsync(string userId, int? promoterId, int? campaignId, PayoutStatus? payoutStatus)
	    {
	        // Passes the filters through unchanged. Any of them may be null, and a null filter is
	        // left out of the query string.
	        return GetPayoutsAsync(userId, promoterId, campaignId, payoutStatus, _cancellationTokenSource.Token);
	    }

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Payout>> GetPayoutsAsync(string userId, int? promoterId, int? campaignId, PayoutStatus? payoutStatus, System.Threading.CancellationToken cancellationToken)
        {
            // userId is required because it forms the path. The three filters are optional and
            // only shape the query.
            if (userId == null)
                throw new System.ArgumentNullException("userId");

            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/promoters/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            // For userId "u1" the path so far is billing/promoters/u1/payouts.
            urlBuilder_.Append("/payouts");
            // The '?' is added whether or not any filter follows. The trim after the filters
            // removes it when none is set.
            urlBuilder_.Append('?');
            // Each filter that is present is written as name=value followed by '&'. This leaves
            // exactly one surplus character at the end, whatever the number of filters.
            if (promoterId != null)
            {
                // ConvertToString with the invariant culture writes the number the same way
                // whatever the current thread's culture is. The escaped result is safe to place in
                // a query value.
                urlBuilder_.Append(System.Uri.EscapeDataString("promoterId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(promoterId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (campaignId != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("campaignId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(campaignId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (payoutStatus != null)
            {
                // The enum value goes through ConvertToString, so that method decides whether the
                // query carries its name or its number.
                urlBuilder_.Append(System.Uri.EscapeDataString("payoutStatus")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(payoutStatus, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Removes that one surplus character. promoterId 5 and campaignId 7 give
            // "...payouts?promoterId=5&campaignId=7&", which becomes
            // "...payouts?promoterId=5&campaignId=7". No filters give "...payouts?", which becomes
            // "...payouts". Without this line the URL would end in a stray '&' or '?'.
            urlBuilder_.Length--;

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // GET sends no content, so request_.Content is null and the request-body
                    // argument of each exception below is null.
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // This call asks for application/json, whereas the promoter calls above send
                    // text/plain in Accept.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // PrepareRequest sees the builder with the query already complete and trimmed,
                    // so anything it appends follows the last filter.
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

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The 200 body is parsed as a collection of Payout objects.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<Payout>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A null collection becomes an ApiException, so a successful return is
                            // never null. A collection with no items is still returned normally.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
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
                            // This plays the same role as responseText_ in the methods above: the
                            // raw body text for a status with no dedicated branch.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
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
        /// Requests a payout of the promoter's current balance.
        /// </summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task CreatePayoutAsync(string userId)
        {
            // Forwards with the shared source's token, the same one the other token-less overloads
            // use.
            return CreatePayoutAsync(userId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Requests a payout of the promoter's current balance.
        /// </summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task CreatePayoutAsync(string userId, System.Threading.CancellationToken cancellationToken)
        {
            if (userId == null)
                throw new System.ArgumentNullException("userId");

            // The path matches GetPayoutsAsync without a query string. POST instead of GET is what
            // marks this call as a request for a new payout.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/promoters/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/payouts");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The body is empty but typed as application/json with a UTF-8 charset.
                    // Because it is a StringContent, each exception below carries an empty string
                    // as the request body rather than null.
                    request_.Content = new System.Net.Http.StringContent(string.Empty, System.Text.Encoding.UTF8, "application/json");
                    request_.Method = new System.Net.Http.HttpMethod("POST");

                    // PrepareRequest is again called before ToString, so any change it makes to
                    // the builder reaches the final URI.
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

                        var status_ = (int)response_.StatusCode;
                        // A 200 returns at once without reading the body. Anything the server sent
                        // is discarded when the finally block disposes the response.
                        if (status_ == 200)
                        {
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The error mapping matches the other methods: an ErrorModel when one
                            // can be read, otherwise a plain ApiException with the raw text.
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
                            // Any status other than 200, 400, 401, 403 or 500 lands here. This
                            // includes other 2xx codes such as 201 or 204, which throw even though
                            // they report success.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposes the response on every exit path, including the early return on
                        // 200.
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

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<bool> SendReferralEmailAsync(string userId, SendReferralEmailCommand body)
        {
            // Forwards userId and body together with the shared source's token, so cancelling that
            // source also cancels this call.
            return SendReferralEmailAsync(userId, body, _cancellationTokenSource.Token);
        }
	}
}
