/*
 * Calls the credential token endpoints under
 * individuals/{individualId}/accounts/{accountId}/tokens: a GET lists tokens, a POST creates them
 * from a JSON-serialized command, and a delete entry point forwards to its token-taking overload.
 * Each full method builds a relative path from the two Guids and lets PrepareRequest see the
 * request and the path builder. It then sends through the shared _httpClient and merges response
 * and content headers into one dictionary. The status code picks the outcome: the single success
 * code returns the deserialized collection. 400, 500, 401 and 403 are read as ErrorModel and
 * thrown as ApiException<ErrorModel>, and any other code throws a plain ApiException. Overloads
 * without a token use the instance's _cancellationTokenSource token.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
    #pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
    #pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'true' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
    #pragma warning disable 219 // Disable "CS0219 The variable 'suppressNullableWarningVariable' is assigned but its value is never used"
    #pragma warning disable 612 // Disable "CS0612 '...' is obsolete"
    #pragma warning disable 649 // Disable "CS0649 Field is never assigned to, and will always have its default value null"
    
    public partial class TransactionsServiceClient : System.IDisposable
    {
        /// <summary>
        /// Gets a list of individual credential tokens for a single account
        /// </summary>
        /// <param name="individualId">The individual id to use.</param>
        /// <param name="accountId">The ID of the account to use.</param>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CredentialToken>> GetCredentialTokensAsync(System.Guid individualId, System.Guid accountId, System.Threading.CancellationToken cancellationToken)
        {
            // The path has no leading slash. When it stays relative, HttpClient resolves it
            // against its BaseAddress, so both ids become path segments under that base.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Each id is formatted with the invariant culture and then percent-escaped, so
            // whatever text ConvertToString returns cannot add a path separator or break the
            // segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/accounts/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(accountId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/tokens");
        
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request is disposed only when this using block ends, after the status branch
                // has run, so every exception that copies the request URI, headers or body reads
                // them while the request is still alive.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only text/plain is listed in Accept; the status code, not the media type,
                    // decides how the body is handled below.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                
                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ becomes part of the final RequestUri. It also
                    // receives the client and the request, so it can adjust them before sending.
                    PrepareRequest(client_, request_, urlBuilder_);
        
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above, and also an
                    // absolute URL if PrepareRequest rewrote the builder into one.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
        
                    // ResponseHeadersRead makes SendAsync return as soon as headers arrive,
                    // leaving the body unread until ReadObjectResponseAsync or ReadAsStringAsync
                    // consumes it. That is why the response must stay undisposed until the branch
                    // below finishes. Cancelling cancellationToken aborts the send or the wait for
                    // headers.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are collected first and content headers such as
                        // Content-Type are copied over them, so a name present in both keeps the
                        // content header's values. The merged map goes to the reader and to every
                        // exception.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
        
                        // The status is compared as a plain int, so any code, including one
                        // HttpStatusCode has no named member for, reaches exactly one branch.
                        var status_ = (int)response_.StatusCode;
                        // Only 200 counts as success here; a 204 or any other 2xx code falls
                        // through to the final else and is thrown as unexpected.
                        if (status_ == 200)
                        {
                            // ReadObjectResponseAsync yields both the deserialized Object and the
                            // raw Text; Text is kept so the exception can show what the server
                            // actually sent.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<CredentialToken>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body yields no object is raised as an error rather than
                            // returned, so callers never get null from this path. An empty
                            // collection is non-null and is returned normally.
                            if (objectResponse_.Object == null)
                            {
                                // The last argument attaches the request body text only when the
                                // content is StringContent; this GET has no content, so null is
                                // passed.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // For 400 the body is expected to be an ErrorModel; a body that yields
                            // no ErrorModel is thrown as the untyped ApiException instead.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // A well-formed 400 is never returned. It becomes
                            // ApiException<ErrorModel> carrying the parsed model next to the raw
                            // text and headers, so callers catch that generic type to read the
                            // model.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // 500 is checked before 401 and 403, but each branch tests one exact
                            // value, so the order does not change which branch a code reaches.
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
                            // 401 and 403 follow the same read-then-throw pattern and differ only
                            // in the message text; the numeric status on the exception also tells
                            // them apart.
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
                            // Any other code, such as 404, lands here. The body is read as plain
                            // text when content exists, and the message becomes "The HTTP status
                            // code of the response was not expected (404)."
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // Unlike the branches above, no ErrorModel parse is tried, so an error
                            // body in any format is kept verbatim in the exception.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed after the status branch has read or given up on
                        // the body, which releases the connection left open by
                        // ResponseHeadersRead.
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
        /// Creates new credential tokens for a single account
        /// </summary>
        /// <param name="individualId">The individual id to use.</param>
        /// <param name="accountId">The ID of the account to use.</param>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccountCredentialToken>> CreateCredentialTokensAsync(System.Guid individualId, System.Guid accountId, CreateCredentialTokensCommand body)
        {
            // Forwards to the overload that takes a token, passing the token of the instance-wide
            // _cancellationTokenSource. Cancelling that source cancels this call along with every
            // other call made through the token-less overloads.
            return CreateCredentialTokensAsync(individualId, accountId, body, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Creates new credential tokens for a single account
        /// </summary>
        /// <param name="individualId">The individual id to use.</param>
        /// <param name="accountId">The ID of the account to use.</param>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccountCredentialToken>> CreateCredentialTokensAsync(System.Guid individualId, System.Guid accountId, CreateCredentialTokensCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // The POST targets the same tokens path as the GET listing; only the method and the
            // body distinguish creating from listing.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/accounts/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(accountId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/tokens");
        
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The command is serialized to JSON with the serializer settings held in
                    // _settings before sending. A null body serializes to the JSON text null and
                    // is still posted.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    // Setting ContentType replaces StringContent's default text/plain header, so
                    // the server receives the body as application/json.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                
                    // As in the GET, PrepareRequest sees the request with its JSON body already
                    // attached, so it can inspect or change the content as well as the URL.
                    PrepareRequest(client_, request_, urlBuilder_);
        
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
        
                    // The body set above goes out with this send; headers-only completion applies
                    // here too, so the response body stays unread until the branch below reads it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Headers are merged the same way as in the GET, with content headers
                        // overwriting same-named response headers.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
        
                        var status_ = (int)response_.StatusCode;
                        // Creation succeeds only on 201. A 200 from the server is not treated as
                        // success and ends in the final else as an unexpected status.
                        if (status_ == 201)
                        {
                            // The success body is read as a collection of AccountCredentialToken,
                            // a different element type from the CredentialToken list the GET
                            // returns.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<AccountCredentialToken>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // Here request_.Content is the StringContent built above, so the
                                // exception carries the posted JSON. StringContent holds its text
                                // in memory, so it can be read again after sending.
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
                            // 400, 500, 401 and 403 are handled as in the GET, each becoming
                            // ApiException<ErrorModel>; in this method the exception also carries
                            // the posted JSON.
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
                            // For an unexpected code, for example 409 or 200, the raw response
                            // text is read when content exists. The message then embeds the
                            // number, for example "(409)".
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // Both the raw response text and the posted JSON go into the
                            // exception, so a caller can see exactly what was sent and received.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposal happens only after the status branch has finished, because the
                        // body was still unread when SendAsync returned.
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
        /// Deletes all credential tokens associated with an account
        /// </summary>
        /// <param name="individualId">The individual id to use.</param>
        /// <param name="accountId">The ID of the account to use.</param>
        /// <returns>Returns no content.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task DeleteAccountCredentialTokensAsync(System.Guid individualId, System.Guid accountId)
        {
            // Forwards with the shared _cancellationTokenSource token; the work is done by the
            // overload that takes an explicit token.
            return DeleteAccountCredentialTokensAsync(individualId, accountId, _cancellationTokenSource.Token);
        }
    }
}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  472
#pragma warning restore  219
#pragma warning restore  612
#pragma warning restore  649
