/*
 * Sends calls to a user service about one user's invitations and connected individuals, and turns
 * each reply into a typed result or an exception. Each public method has a token-less overload
 * that forwards to the full version using the token of the client-wide cancellation source. The
 * full versions fill a URL template with escaped path values and let PrepareRequest adjust the
 * request and URL. They then send through the shared _httpClient, merge response and content
 * headers into one dictionary, and branch on the status code. Status 200 yields the deserialized
 * body; 400, 401, 403 and 500 raise ApiException<ErrorModel>; any other code raises ApiException
 * with the raw reply text.
 */
namespace DorvoVan.UI.API.Clients.UserService
{
    public partial class UserServiceClient : System.IDisposable
    {

        /// <summary>Successfully created 'Accepted' invitation to link profiles OR successfully approved or declined invitation</summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Invitation> UpdateInvitationAsync(string userId, System.Guid invitationId, UpdateInvitationCommand body)
        {
            // Uses the token of _cancellationTokenSource, so cancelling that one source aborts
            // every pending call made through the token-less overloads.
            return UpdateInvitationAsync(userId, invitationId, body, _cancellationTokenSource.Token);
        }

        /// <summary>Successfully created 'Accepted' invitation to link profiles OR successfully approved or declined invitation</summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Invitation> UpdateInvitationAsync(string userId, System.Guid invitationId, UpdateInvitationCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // Only userId is checked: invitationId is a Guid value and cannot be null, and body is
            // passed to the serializer unchecked.
            if (userId == null)
                throw new System.ArgumentNullException("userId");

            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users/{userId}/invitations/{invitationId}");
            // Escaping keeps an id such as "a b/c" as the single segment "a%20b%2Fc", so a slash
            // in the value cannot add a path level; StringBuilder.Replace swaps every occurrence
            // of the placeholder.
            urlBuilder_.Replace("{userId}", System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Replace("{invitationId}", System.Uri.EscapeDataString(ConvertToString(invitationId, System.Globalization.CultureInfo.InvariantCulture)));

            // disposeClient_ is never set to true in this method, so the finally block below
            // leaves the shared _httpClient open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // Disposing the request at the end of the block also disposes the StringContent
                // attached to it.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The body is turned into JSON text up front with the serializer settings held
                    // in _settings; that same text is later copied into any exception raised.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest runs before the builder is read, so any change it makes to
                    // urlBuilder_ reaches the request URI; reading the URL earlier would drop
                    // those changes.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // A relative URL such as "users/u1/invitations/..." is resolved by HttpClient
                    // against its BaseAddress; with no BaseAddress set, SendAsync rejects a
                    // relative URI.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead returns as soon as the headers arrive and leaves the
                    // body to stream. The response must therefore stay undisposed until
                    // ReadObjectResponseAsync or ReadAsStringAsync has consumed it, which the
                    // try/finally below guarantees.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // HttpHeaders yields one entry per header name, so ToDictionary meets no
                        // duplicate keys. Content headers are then written through the indexer, so
                        // a name present in both sets ends up holding the content value instead of
                        // throwing.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        // Casting to int lets codes that have no named enum member, such as 422,
                        // be compared as plain numbers and shown in the fallback message.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // ReadObjectResponseAsync supplies both the parsed object and the raw
                            // text, so the text can still be reported if parsing yields nothing.
                            var objectResponse_ = await ReadObjectResponseAsync<Invitation>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 reply that yields no Invitation is reported as a plain
                            // ApiException carrying the raw text, never returned as null.
                            if (objectResponse_.Object == null)
                            {
                                // The last argument re-reads the request body only when the
                                // content is StringContent; for this PATCH it always is, so the
                                // sent JSON travels with the exception.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error statuses are parsed as ErrorModel. An error body that yields
                            // no model raises the untyped ApiException below, so handlers that
                            // catch only ApiException<ErrorModel> will miss that case.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel next to the raw
                            // text, letting callers read server error details without parsing
                            // again.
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
                            // Every other code lands here, including success codes other than 200
                            // such as 204. The body is read as text when content exists, otherwise
                            // null.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ stays true throughout, so the response is disposed on
                        // every exit path, after any body reading above has finished.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Skipped because the flag is false, so the client survives this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>Successfully retrieved connected individuals</summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ConnectedIndividual>> GetConnectedIndividualsAsync(string userId)
        {
            // Forwards with the client-wide token, so cancelling _cancellationTokenSource also
            // stops this lookup.
            return GetConnectedIndividualsAsync(userId, _cancellationTokenSource.Token);
        }

        /// <summary>Successfully retrieved connected individuals</summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ConnectedIndividual>> GetConnectedIndividualsAsync(string userId, System.Threading.CancellationToken cancellationToken)
        {
            // userId is the only input. A null value fails here, before any URL or request is
            // built.
            if (userId == null)
                throw new System.ArgumentNullException("userId");

            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users/{userId}/connectedIndividuals");
            // The single placeholder is filled with the escaped id; for example, "a b" becomes
            // "users/a%20b/connectedIndividuals".
            urlBuilder_.Replace("{userId}", System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The GET carries no content, so request_.Content is null and the request-body
                    // argument of every exception below is null.
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // As in the update call, PrepareRequest may still change urlBuilder_ because
                    // the URL string is read only after it returns.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // Only the headers are awaited here; the list itself is read from the stream
                    // by ReadObjectResponseAsync in the 200 branch.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers first, then content headers overwriting any name they
                        // share, giving one combined view for exceptions.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The whole list is parsed in one call into an
                            // ICollection<ConnectedIndividual>, which the caller receives as is.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<ConnectedIndividual>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // Only a reply that yields no object at all is rejected; a collection
                            // with no items passes this check and is returned as is.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // From here on the branches mirror UpdateInvitationAsync: each listed
                            // error status is parsed as ErrorModel before being raised.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // A 400 whose body parsed into an ErrorModel is raised with that model
                            // attached as the typed exception's payload.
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
                                // A 403 with no parsable ErrorModel falls back to the untyped
                                // ApiException, like the other error branches.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any unlisted status still produces an exception rather than an empty
                            // or null collection, so callers never get a silent default.
                            var responseText_ = (response_.Content == null) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is always disposed here, whether the method returned the
                        // list or threw.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is kept open because disposeClient_ never becomes true.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>Successfully retrieved user config</summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<UserState> GetUserStateAsync(string userId)
        {
            // Passes the client-wide token, so cancelling _cancellationTokenSource also cancels
            // this request for the user's state.
            return GetUserStateAsync(userId, _cancellationTokenSource.Token);
        }
    }
}
