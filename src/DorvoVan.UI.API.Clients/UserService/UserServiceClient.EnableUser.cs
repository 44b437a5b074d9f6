/*
 * Builds and sends the HTTP calls that close, enable and disable user accounts, and turns each
 * response into either a normal return or an ApiException. Closing sends DELETE to users/{id}, and
 * enabling sends POST with an empty JSON body to users/{id}/enable. Each call runs the same steps:
 * check the id, build a relative URL, let PrepareRequest adjust the request, send it through the
 * shared _httpClient, then collect the response headers and branch on the status code. The
 * overloads without a token use the shared _cancellationTokenSource, so cancelling that source
 * cancels every call made through them.
 */
namespace DorvoVan.UI.API.Clients.UserService
{
	#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
	#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
	#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
	#pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
	#pragma warning disable 1591 // Disable "CS1591: Missing XML comment for publicly visible type or member ..."
	#pragma warning disable 8073 // Disable "CS8073: The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'"
	#pragma warning disable 3016 // Disable "CS3016: Arrays as attribute arguments is not CLS-compliant"
	#pragma warning disable 8603 // Disable "CS8603: Possible null reference return"
	#pragma warning disable 603 // Disable "CS0693: Type parameter 'TResponse' has the same name as the type parameter from outer type 'UserServiceClient<TResponse>'
	#pragma warning disable 8625
	public partial class UserServiceClient
	{
	    /// <summary>Closes a user account</summary>
	    /// <exception cref="ApiException">A server side error occurred.</exception>
	    public virtual async System.Threading.Tasks.Task CloseAccountAsync(string userId, System.Threading.CancellationToken cancellationToken)
	    {
	        // A null id is rejected before any request is built, so no network call happens for
	        // it.
	        if (userId == null)
	            throw new System.ArgumentNullException("userId");
	
	        // The path is relative, for example "users/abc". It resolves against the HttpClient's
	        // BaseAddress, so that address must be set for the send to succeed.
	        var urlBuilder_ = new System.Text.StringBuilder();
	        urlBuilder_.Append("users/");
	        // EscapeDataString percent-encodes the id so reserved characters cannot change the
	        // path. If ConvertToString yields "a b/c", the segment becomes "a%20b%2Fc" rather than
	        // two path segments.
	        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
	
	        // The client is the instance's shared HttpClient, not a new one. disposeClient_ stays
	        // false, so the outer finally leaves it open for later calls.
	        var client_ = _httpClient;
	        var disposeClient_ = false;
	        try
	        {
	            // The request is disposed when this block ends, after all status handling and
	            // exception building that reads its URI, headers and content.
	            using (var request_ = new System.Net.Http.HttpRequestMessage())
	            {
	                request_.Method = new System.Net.Http.HttpMethod("DELETE");
	
	                // PrepareRequest receives the URL builder before it is turned into a string,
	                // so any change it makes to the builder reaches the final URI. Moving the
	                // ToString call above it would drop those changes.
	                PrepareRequest(client_, request_, urlBuilder_);
	
	                var url_ = urlBuilder_.ToString();
	                // RelativeOrAbsolute accepts both forms, so a builder that PrepareRequest has
	                // made absolute still parses.
	                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
	

	                // ResponseHeadersRead makes SendAsync return once the headers arrive, leaving
	                // the body unread on the connection. This is why the response is disposed in
	                // the finally below.
	                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
	                // The flag is true on every path, so the response is always disposed, whether
	                // the method returns or throws.
	                var disposeResponse_ = true;
	                try
	                {
	                    // Response headers and content headers are merged into one dictionary for
	                    // the exceptions. Content headers are written through the indexer, so a
	                    // key present in both sets keeps the content header's values.
	                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
	                    // Content and its headers are checked for null before merging; if either
	                    // is missing, only the response headers are kept.
	                    if (response_.Content != null && response_.Content.Headers != null)
	                    {
	                        foreach (var item_ in response_.Content.Headers)
	                            headers_[item_.Key] = item_.Value;
	                    }
	                    
						// Only the exact success code returns normally. Here that is 204, so a 200
						// reply to this DELETE falls through to the unexpected-status branch and
						// throws.
						var status_ = (int)response_.StatusCode;
	                    if (status_ == 204)
	                    {
	                        return;
	                    }
	                    else
	                    if (status_ == 400)
	                    {
	                        // For 400, 500, 401 and 403 the body is parsed as an ErrorModel.
	                        // ReadObjectResponseAsync returns both the parsed object and the raw
	                        // text.
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            // An error status whose body does not produce an ErrorModel still
	                            // throws, but as the non-generic ApiException carrying the raw
	                            // text.
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        // The typed exception carries the status code, raw text, merged
	                        // headers, parsed ErrorModel, request URI and headers. The request
	                        // body is included only when it is StringContent; the DELETE request
	                        // has no content, so that argument is null.
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    if (status_ == 500)
	                    {
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    if (status_ == 401)
	                    {
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    if (status_ == 403)
	                    {
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    {
	                        // For any other status the body is read as a plain string, or left
	                        // null when there is no content, and no parsing is attempted.
	                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
	                        // The message embeds the code, so a 404 produces "The HTTP status code
	                        // of the response was not expected (404).".
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", (int)response_.StatusCode, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                }
	                finally
	                {
	                    // Disposal releases the connection that ResponseHeadersRead left open.
	                    // This covers both the normal return and every throw above.
	                    if (disposeResponse_)
	                        response_.Dispose();
	                }
	            }
	        }
	        finally
	        {
	            // The shared client is not disposed here, so later calls can reuse it.
	            if (disposeClient_)
	                client_.Dispose();
	        }
	    }
	
	    /// <summary>Enables a user account.</summary>
	    /// <param name="userId">UUID of the user whose account is to be enabled.</param>
	    /// <returns>Account enabled successfully</returns>
	    /// <exception cref="ApiException">A server side error occurred.</exception>
	    public virtual System.Threading.Tasks.Task EnableUserAsync(string userId)
	    {
	        // Passes the token of the instance-wide _cancellationTokenSource, so cancelling that
	        // source aborts this call along with any others using it.
	        return EnableUserAsync(userId, _cancellationTokenSource.Token);
	    }
	
	    /// <summary>Enables a user account.</summary>
	    /// <exception cref="ApiException">A server side error occurred.</exception>
	    public virtual async System.Threading.Tasks.Task EnableUserAsync(string userId, System.Threading.CancellationToken cancellationToken)
	    {
	        // A null id fails here with ArgumentNullException, before any URL is built.
	        if (userId == null)
	            throw new System.ArgumentNullException("userId");
	
	        var urlBuilder_ = new System.Text.StringBuilder();
	        urlBuilder_.Append("users/");
	        urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
	        // The action suffix follows the escaped id, so an id of "abc" gives
	        // "users/abc/enable".
	        urlBuilder_.Append("/enable");
	
	        var client_ = _httpClient;
	        var disposeClient_ = false;
	        try
	        {
	            using (var request_ = new System.Net.Http.HttpRequestMessage())
	            {
	                // The POST carries an empty UTF-8 body labelled application/json, so the
	                // request always has a content type. Because it is StringContent, its text is
	                // also attached to any exception thrown below.
	                request_.Content = new System.Net.Http.StringContent(string.Empty, System.Text.Encoding.UTF8, "application/json");
	                request_.Method = new System.Net.Http.HttpMethod("POST");
	
	                // As in CloseAccountAsync, PrepareRequest runs before the builder is read, so
	                // its edits to the URL take effect.
	                PrepareRequest(client_, request_, urlBuilder_);
	
	                var url_ = urlBuilder_.ToString();
	                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
	

	                // The send returns after the headers arrive, and the unread body stays tied to
	                // the response until it is disposed.
	                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
	                var disposeResponse_ = true;
	                try
	                {
	                    // Content headers are merged over the response headers, so duplicate keys
	                    // end up with the content header's values.
	                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
	                    if (response_.Content != null && response_.Content.Headers != null)
	                    {
	                        foreach (var item_ in response_.Content.Headers)
	                            headers_[item_.Key] = item_.Value;
	                    }
	                    
						var status_ = (int)response_.StatusCode;
	                    // Success is 200 here, unlike the 204 expected when closing, so a 204
	                    // reply to this POST is treated as unexpected and throws.
	                    if (status_ == 200)
	                    {
	                        return;
	                    }
	                    else
	                    if (status_ == 400)
	                    {
	                        // Error statuses 400, 500, 401 and 403 attempt an ErrorModel parse
	                        // before throwing. The branch order does not matter because each
	                        // compares one exact code.
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            // A missing or unparsed ErrorModel on an error status yields the
	                            // non-generic exception, with the raw body text kept.
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    if (status_ == 500)
	                    {
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    if (status_ == 401)
	                    {
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    if (status_ == 403)
	                    {
	                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
	                        if (objectResponse_.Object == null)
	                        {
	                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                        }
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                    else
	                    {
	                        // Unlisted statuses, including other 2xx codes, are reported with the
	                        // raw body string and no parsing.
	                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
	                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", (int)response_.StatusCode, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
	                    }
	                }
	                finally
	                {
	                    // The response is disposed after every outcome, which frees the connection
	                    // held open by ResponseHeadersRead.
	                    if (disposeResponse_)
	                        response_.Dispose();
	                }
	            }
	        }
	        finally
	        {
	            // disposeClient_ is still false here, so the shared client survives for the next
	            // call.
	            if (disposeClient_)
	                client_.Dispose();
	        }
	    }
	
	    /// <summary>Disables a user account</summary>
	    /// <param name="userId">UUID of the user whose account is to be disabled.</param>
	    /// <returns>User account disabled successfully</returns>
	    /// <exception cref="ApiException">A server side error occurred.</exception>
	    public virtual System.Threading.Tasks.Task DisableUserAsync(string userId)
	    {
	        // Like the other token-less overloads, this uses the shared _cancellationTokenSource,
	        // tying the call to the instance's cancellation.
	        return DisableUserAsync(userId, _cancellationTokenSource.Token);
	    }
	}
	#pragma warning restore  1573
	#pragma warning restore  1591
	#pragma warning restore  8073
	#pragma warning restore  3016
	#pragma warning restore  8603
	#pragma warning restore  603
	#pragma warning restore 8625
}
