/*
 * Partial HTTP client methods that manage a user's external authentication: removing an external
 * authentication method, switching required SSO on or off, and listing providers. Each async
 * method builds a relative URL in a StringBuilder from escaped path and query parts, lets
 * PrepareRequest adjust the request, sends it, and merges the response and content headers into
 * one dictionary. The one success code returns; 400, 401, 403 and 500 are read as ErrorModel and
 * thrown as ApiException<ErrorModel>, and any other status throws a plain ApiException with the
 * raw body. Overloads without a token use the token of the shared _cancellationTokenSource.
 */
namespace DorvoVan.UI.API.Clients.UserService
{
    public partial class UserServiceClient: System.IDisposable
    {
        /// <summary>
        /// Sends DELETE to users/{userId}/authentication-methods, with provider and key as optional
        /// query filters, and succeeds only on 204. Example: userId "u 1", provider "google", key
        /// null gives "users/u%201/authentication-methods?provider=google".
        /// </summary>
        public virtual async System.Threading.Tasks.Task RemoveExternalAuthenticationMethodAsync(string userId, string provider, string key, System.Threading.CancellationToken cancellationToken)
        {
            // Only userId is required; a null provider or key is left out of the query rather than
            // rejected.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
            
            var urlBuilder_ = new System.Text.StringBuilder();
            // The id is converted with the invariant culture and then escaped, so a space or slash
            // in it stays inside one path segment instead of changing the route.
            urlBuilder_.Append("users/").Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture))).Append("/authentication-methods");
            // The '?' is always appended and removed later if no parameter follows it.
            urlBuilder_.Append('?');
            if (provider != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("provider")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(provider, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (key != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("key")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(key, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character: the trailing '&' after the final parameter, or the lone
            // '?' when provider and key are both null, which leaves a bare path.
            urlBuilder_.Length--;
            
            // The shared client is used as is; disposeClient_ stays false, so the finally block
            // below never disposes it.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("DELETE");
                    // PrepareRequest receives the builder before ToString is called, so any change
                    // it makes to the URL is included in the request URI built next.
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    // The URL is relative here, so it only works when the HttpClient has a
                    // BaseAddress to resolve it against.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead returns as soon as the headers arrive and leaves the
                    // body unread, so the response must be disposed in the finally block below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary; a
                        // content header with the same name as a response header overwrites it.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        var status_ = (int)response_.StatusCode;
                        // 204 is the only success here; no body is read and the response is
                        // disposed on the way out.
                        if (status_ == 204)
                        {
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The error body is read as ErrorModel; if that produces no object,
                            // the raw text is still kept in the exception thrown below.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                // The request body is attached only when it is StringContent; this
                                // DELETE has no content, so that argument is always default.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            // The typed exception carries the parsed ErrorModel so callers can
                            // inspect the server's error details.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Same handling as 400, with "Server Error" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        if (status_ == 401)
                        {
                            // Same handling as 400, with "Unauthorized" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        if (status_ == 403)
                        {
                            // Same handling as 400, with "Forbidden" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        {
                            // Any other status, including other 2xx codes, lands here; the body is
                            // read as plain text, or null without content. Example: a 404 produces
                            // the message ending "(404).".
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared, so the response is always disposed,
                        // whether the method returns or throws.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true in this method, because the client belongs to the class and not to
                // this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
        
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task RequireSsoAsync(string userId, bool enable, RequireSsoCommand body)
        {
            // Cancelling the class's _cancellationTokenSource also cancels calls made through this
            // overload.
            return RequireSsoAsync(userId, enable, body, _cancellationTokenSource.Token);
        }

        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task RequireSsoAsync(string userId, bool enable, RequireSsoCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // Sends PATCH to users/{userId}/authentication-methods/require-sso, with enable in the
            // query and body as JSON, and succeeds only on 200.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
            
            var urlBuilder_ = new System.Text.StringBuilder();
            // The id is escaped the same way as in the DELETE method, keeping it in one path
            // segment.
            urlBuilder_.Append("users/").Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture))).Append("/authentication-methods/require-sso");
            urlBuilder_.Append('?');
            // enable is always written, because a bool cannot be null, so the query always has
            // exactly this one parameter.
            urlBuilder_.Append(System.Uri.EscapeDataString("enable")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(enable, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            // Removes the '&' after enable, leaving "...require-sso?enable=<value>".
            urlBuilder_.Length--;
            
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // body is serialized with the class's shared serializer settings; it is not
                    // checked for null, so a null body is still serialized and sent.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    // The content type is set to application/json explicitly so the server parses
                    // the body as JSON.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");
                    
                    // Method and content are set before PrepareRequest runs, so it sees the
                    // complete request except for the URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // Only the headers are awaited here; the body stays unread until an error
                    // branch reads it.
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
                        // Unlike the DELETE method, 200 is the success code here; a 204 from this
                        // endpoint falls through to the unexpected-status branch and throws.
                        if (status_ == 200)
                        {
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The 400 body is read as ErrorModel; a missing object gives the
                            // untyped exception below, which keeps the raw text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                // The request content here is StringContent, so the exception also
                                // carries the JSON that was sent, which helps when diagnosing
                                // rejected input.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Same handling as 400, with "Server Error" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        if (status_ == 401)
                        {
                            // Same handling as 400, with "Unauthorized" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        if (status_ == 403)
                        {
                            // Same handling as 400, with "Forbidden" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                             if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                        else
                        {
                            // Any other status is reported with the raw response text and the sent
                            // JSON body.
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : default);
                        }
                    }
                    finally
                    {
                        // Always true, so the header-only response from SendAsync is released on
                        // every path.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Stays false, so the shared client remains usable for later calls.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AuthenticationProvider>> GetExternalAuthenticationProvidersAsync(string userId)
        {
            // Passes the shared source's token, so cancelling it cancels this listing as well.
            return GetExternalAuthenticationProvidersAsync(userId, _cancellationTokenSource.Token);
        }
    }
}
