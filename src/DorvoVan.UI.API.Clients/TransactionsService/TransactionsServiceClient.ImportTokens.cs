
/*
 * Wraps the HTTP endpoints for an individual's import tokens. GetImportTokensAsync lists tokens
 * with a GET that can filter by query string, CreateImportTokenAsync posts a JSON command and
 * returns the created token, and the overloads without a token forward to the full versions using
 * the token of the shared _cancellationTokenSource. Each full method builds a relative URL and
 * hands the request and the unfinished URL builder to PrepareRequest. Only after that is the URL
 * turned into the request URI and sent through the shared _httpClient. The response headers are
 * then collected, and the status code decides whether a deserialized result is returned or an
 * ApiException is thrown.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{
    public partial class TransactionsServiceClient : System.IDisposable
    {
        /// <summary>
        /// Returns the tokens for one individual, filtered by an optional platform account and by
        /// any number of states. On status 200 it returns the deserialized collection. Statuses
        /// 400, 500, 401 and 403 throw ApiException&lt;ErrorModel&gt;, and every other status
        /// throws a plain ApiException.
        /// </summary>
        public virtual async global::System.Threading.Tasks.Task<global::System.Collections.Generic.ICollection<ImportToken>> GetImportTokensAsync(global::System.Guid individualId, global::System.Nullable<global::System.Guid> platformAccountId, global::System.Collections.Generic.IEnumerable<ImportState> tokenStates, global::System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            // The path has no leading slash and is later parsed as RelativeOrAbsolute, so it is
            // resolved against whatever base address the client or PrepareRequest supplies.
            urlBuilder_.Append("individuals/");
            // The Guid is escaped and formatted with the invariant culture, so the path segment
            // does not depend on the current thread's culture.
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/import-tokens");
            // The '?' is appended unconditionally, and each parameter below ends with '&'. This
            // leaves exactly one surplus character for the trim after the loop.
            urlBuilder_.Append('?');
            // A null platformAccountId leaves the parameter out entirely rather than sending an
            // empty value.
            if (platformAccountId != null)
            {
                urlBuilder_.Append(global::System.Uri.EscapeDataString("platformAccountId")).Append('=').Append(global::System.Uri.EscapeDataString(ConvertToString(platformAccountId, global::System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // A null sequence and an empty sequence both produce no tokenStates parameters.
            // Duplicate states are each sent as their own repeated parameter.
            if (tokenStates != null)
            {
                foreach (var item_ in tokenStates)
                {
                    // Each state becomes a repeated key, for example tokenStates=A&tokenStates=B&,
                    // which is the usual way an array is bound from a query string.
                    urlBuilder_.Append(global::System.Uri.EscapeDataString("tokenStates")).Append('=').Append(global::System.Uri.EscapeDataString(ConvertToString(item_, global::System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                }
            }
            // Drops the final character, which is either the last '&' or the lone '?'. With states
            // A and B and no account,
            // "individuals/{id}/import-tokens?tokenStates=A&tokenStates=B&" loses its '&'. With no
            // filters, "individuals/{id}/import-tokens?" becomes "individuals/{id}/import-tokens".
            urlBuilder_.Length--;

            // The shared client is borrowed, and disposeClient_ stays false in this method, so the
            // finally below leaves the client open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request message is scoped to this call and disposed when the using block
                // ends, after the response has been handled.
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest receives the StringBuilder itself, before ToString below. Any
                    // change it makes to the builder therefore reaches the final URI, and moving
                    // ToString above this call would lose those changes.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead makes SendAsync complete once the headers arrive,
                    // leaving the body unread. The response must therefore stay open until the
                    // body has been read below, which is why disposal happens only in the finally.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Merges response headers and content headers into one dictionary keyed by
                        // header name. A content header with the same name as a response header
                        // overwrites it.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        int status_ = (int)response_.StatusCode;
                        // Only 200 counts as success here. Any other 2xx code, such as 204, falls
                        // through to the last branch and throws.
                        if (status_ == 200)
                        {
                            // The body is deserialized as the token collection. A JSON null body
                            // yields a null Object, which is rejected just below instead of being
                            // returned.
                            var objectResponse_ = await ReadObjectResponseAsync<global::System.Collections.Generic.ICollection<ImportToken>>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                // A GET carries no content here, so the last argument evaluates to
                                // null and the exception records no request body.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else if (status_ == 400)
                        {
                            // Error statuses are expected to carry an ErrorModel body. If the body
                            // deserializes to null, a plain ApiException is thrown instead of the
                            // typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel together with the
                            // raw text, the headers and the request URI, so callers can inspect
                            // the server's error details.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // For an unlisted status the body is read as raw text and not
                            // deserialized, because no model is known for that code.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The status code is put into the message, so a 404 reads "The HTTP
                            // status code of the response was not expected (404)."
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is set to true and never changed in this method, so the
                        // response is disposed on every path, including after a successful return.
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
        /// <exception cref="System.OperationCanceledException">The token has had cancellation requested.</exception>
        public virtual System.Threading.Tasks.Task<ImportToken> CreateImportTokenAsync(global::System.Guid individualId, CreateImportTokenCommand body)
        {
            // Forwards to the cancellable overload with the token of the class's
            // _cancellationTokenSource, so cancelling that source cancels a call made through this
            // overload.
            return CreateImportTokenAsync(individualId, body, _cancellationTokenSource.Token);
        }
        
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<ImportToken> CreateImportTokenAsync(global::System.Guid individualId, CreateImportTokenCommand body, global::System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture)));
            // No query string is built, so there is no trailing character to trim as there is in
            // the GET method.
            urlBuilder_.Append("/import-tokens");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The command is serialized with Newtonsoft.Json using the settings from
                    // _settings.Value. A null body serializes to the JSON literal null rather than
                    // failing here.
                    var content_ = new global::System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    // The content type is set explicitly to application/json so the server binds
                    // the body as JSON.
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // As in the GET method, the content is attached before PrepareRequest runs, so
                    // PrepareRequest sees the complete request apart from its URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
                    
                    // Headers are read first and the body later, so the response stays open until
                    // it is disposed in the finally.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        int status_ = (int)response_.StatusCode;
                        // Only 201 Created is treated as success. A 200 would reach the last
                        // branch and throw, even if it carried a token.
                        if (status_ == 201)
                        {
                            // A JSON null body gives a null Object and leads to the "Response was
                            // null" exception instead of a null return.
                            var objectResponse_ = await ReadObjectResponseAsync<ImportToken>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                // Here the request content is a StringContent, so the exception
                                // also records the JSON that was sent, which helps when tracing
                                // the rejected command.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else if (status_ == 400)
                        {
                            // A 400 is read as an ErrorModel. The typed exception below keeps it,
                            // and its properties are defined where ErrorModel is declared.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // An unlisted status may have no content, in which case the raw text
                            // stays null and only the status and headers describe the failure.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed here after its body has been read or an
                        // exception has been created, whichever happened.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is false, so the shared client is not disposed and stays usable
                // for the next call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        /// <exception cref="System.OperationCanceledException">The token has had cancellation requested.</exception>
        public virtual System.Threading.Tasks.Task SyncProjectionsAsync(global::System.Guid individualId)
        {
            // Forwards to the cancellable overload of SyncProjectionsAsync with the token of the
            // shared _cancellationTokenSource.
            return SyncProjectionsAsync(individualId, _cancellationTokenSource.Token);
        }
    }
}
