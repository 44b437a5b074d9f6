/*
 * Calls UserService REST endpoints through a shared HttpClient to fetch a user's linked external
 * authentication providers and an individual by Guid, and passes an edit of an individual on to a
 * token-taking overload. Each full method builds a relative path in a StringBuilder and lets
 * PrepareRequest see the client, request and builder. Only then does it read the finished URL and
 * send a GET that returns as soon as headers arrive. Response and content headers are merged into
 * one dictionary that goes into every ApiException. Status 200 yields the deserialized object,
 * 400, 500, 401 and 403 raise ApiException<ErrorModel>, and any other status raises a plain
 * ApiException with the raw body.
 */
namespace DorvoVan.UI.API.Clients.UserService
{
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
    #pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
    #pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
    #pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
    #pragma warning disable 1591 // Disable "CS1591: Missing XML comment for publicly visible type or member ..."
    #pragma warning disable 8073 // Disable "CS8073: The result of the expression is always 'false' since a value of type 'T' is never equal to 'null' of type 'T?'"
    #pragma warning disable 3016 // Disable "CS3016: Arrays as attribute arguments is not CLS-compliant"
    #pragma warning disable 8603 // Disable "CS8603: Possible null reference return"

    /// <summary>
    /// UserService REST API
    /// </summary>
    public partial class UserServiceClient : System.IDisposable
    {
        /// <summary>
        /// Gets external authentication providers linked to the specified user.
        /// </summary>
        /// <param name="userId">The ID of the user.</param>
        /// <returns>A list of external authentication providers.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AuthenticationProvider>> GetExternalAuthenticationProvidersAsync(string userId, System.Threading.CancellationToken cancellationToken)
        {
            // A null id is rejected before any URL or request is built, so no HTTP traffic happens
            // and the caller gets ArgumentNullException rather than an ApiException.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
    
            // The path is relative, with no leading slash, so it resolves against the HttpClient's
            // BaseAddress when the request is sent.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users/");
            // The id is formatted with the invariant culture and then percent-escaped, so it stays
            // a single path segment; for example, a userId of "a/b" becomes "a%2Fb" and cannot add
            // an extra segment to the route.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture))).Append("");
            urlBuilder_.Append("/authentication-methods/external-providers");
    
            // The method borrows the shared _httpClient; disposeClient_ stays false, so the
            // finally block leaves that client open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message is disposed at the end of this block, after the response has
                // been fully handled inside it.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only the Accept header is set here; any other headers or authentication must
                    // come from PrepareRequest or from the client's own defaults.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest gets the builder before it is turned into a string, so any
                    // change it makes to the path or query ends up in the URL. Moving the ToString
                    // call above this line would drop those changes.
                    PrepareRequest(client_, request_, urlBuilder_);
    
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts both the relative path built above and a full
                    // URL, in case PrepareRequest rewrites the builder to an absolute address.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead makes SendAsync return once the headers arrive, while
                    // the body is still unread. The response must therefore stay undisposed until
                    // ReadObjectResponseAsync or ReadAsStringAsync has consumed it, which the
                    // try/finally below ensures. The cancellation token also covers this wait.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // The flag is always true in this method, so the finally block disposes the
                    // response on every path: after a return, after a throw, or after a
                    // cancellation.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are copied first. Content headers such as Content-Type
                        // sit in a separate collection, so they are added next. Where a key
                        // appears in both, the indexer assignment lets the content header win.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
    
                        // The status code is compared as an int, so any code not matched below
                        // falls through to the final else, including other 2xx codes such as 204.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 body is read as a collection of AuthenticationProvider.
                            // objectResponse_.Text is kept so exceptions can carry the raw
                            // payload.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<AuthenticationProvider>>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            // A 200 that deserializes to null, for example from an empty body or
                            // the JSON literal null, is treated as a failure rather than returned
                            // to the caller as null.
                            if (objectResponse_.Object == null)
                            {
                                // The last argument attaches the request body only when it is a
                                // StringContent. A GET built here assigns no content, so unless
                                // PrepareRequest adds some, this passes null.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // 400, 500, 401 and 403 all expect an ErrorModel body. Each of these
                            // branches ends in a throw, so only status 200 can return a value.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                // If an error status comes with a body that yields no ErrorModel,
                                // a plain ApiException is thrown instead of
                                // ApiException<ErrorModel>. Callers catching only the generic type
                                // will not see this case.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel next to the raw
                            // text, the merged headers, the request URI and the request headers,
                            // so callers can inspect the server's error details.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Status 500 is checked before 401 and 403. The order does not change
                            // the outcome, because each branch matches exactly one code.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Apart from the status it matches, this branch differs from the 400
                            // case only in its "Server Error" message.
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
                            // A 401 raises ApiException<ErrorModel> with the message
                            // "Unauthorized"; nothing in this method retries the request or
                            // refreshes credentials.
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
                            // A 403 is treated like the other error codes: the exception is raised
                            // and the response is then disposed in the finally block.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any other status is read as a raw string without deserialization.
                            // For example, a 404 produces the message "The HTTP status code of the
                            // response was not expected (404)." with the raw body as response
                            // data.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // This runs even when a throw above leaves the try block, so the unread or
                        // partly read response stream is released on every path.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is false for the borrowed shared client, so this call never
                // disposes it.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <summary>
        /// Gets personal information about an individual belonging to a user.
        /// </summary>
        /// <param name="individualId"></param>
        /// <returns>Individual information.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Individual> GetIndividualAsync(System.Guid individualId)
        {
            // This overload uses the token from the client's own _cancellationTokenSource, so
            // cancelling that source cancels every call made through these token-less overloads at
            // once.
            return GetIndividualAsync(individualId, _cancellationTokenSource.Token);
        }
    
        /// <summary>
        /// Gets personal information about an individual belonging to a user.
        /// </summary>
        /// <param name="individualId"></param>
        /// <returns>Individual information.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Individual> GetIndividualAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
        {
            // Unlike the userId method, there is no null check here, because a Guid is a value
            // type and cannot be null.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Escaping is applied the same way as for userId. The usual hyphenated hex text of a
            // Guid contains only unreserved characters, so it passes through escaping unchanged.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("");
    
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // As in the providers method, PrepareRequest runs before the URL string is
                    // read, so its changes to the builder take effect.
                    PrepareRequest(client_, request_, urlBuilder_);
    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // The body is read later, so the response must remain open until it has been
                    // deserialized or read as text below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // The merged header dictionary is built before the status check, so even
                        // the unexpected-status exception includes the content headers.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
    
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 body is deserialized into Individual. A null result falls to
                            // the exception below instead of being returned.
                            var objectResponse_ = await ReadObjectResponseAsync<Individual>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The error branches follow the same order as in the providers method:
                            // 400, 500, 401, 403, then everything else.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // For a 400, the caller receives ApiException<ErrorModel> with the
                            // parsed error and the raw text.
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
                            // For a 500, the exception is the same typed error with the message
                            // "Server Error".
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
                            // For a 401, the message is "Unauthorized", with the same typed
                            // ErrorModel payload as the other error codes.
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
                            // For a 403, the message is "Forbidden". It is the last specific code
                            // checked before the catch-all branch.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // A null Content yields null response data, so the exception still has
                            // a status and headers even when there is no body to show.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // This disposes the response after the return at 200 and after every throw
                        // above, releasing the connection held since the headers arrived.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared HttpClient is kept alive for later calls, because disposeClient_
                // never changes from false.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <summary>
        /// Edits personal information about an individual and optionally the default currency.
        /// </summary>
        /// <returns>successful operation</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Individual> EditIndividualAsync(System.Guid individualId, EditIndividualCommand body)
        {
            // The edit is passed on together with the client-wide cancellation token. The
            // individualId and body go unchanged to the overload that takes a token, and any null
            // check on body happens there, not here.
            return EditIndividualAsync(individualId, body, _cancellationTokenSource.Token);
        }
    }
}
