/*
 * Wraps an injected HttpClient to call the agent endpoints of a user-accounts service. Each
 * operation builds a relative URL, lets PrepareRequest prepend the service path, sends the request
 * and turns the response into either an Agent or an exception. A 200 with a body returns the
 * Agent. A 400, 401, 403 or 500 with a body throws ApiException<ErrorModel>. Any other status, or
 * a missing body, throws a plain ApiException. The overloads without a token pass the token of one
 * instance-wide source, and request bodies are serialized with settings that are created lazily
 * and then reused.
 */
namespace DorvoVan.UI.API.Clients.UserService {
    
    /// <summary>
    /// Client for accessing API endpoints in the user-accounts-manager directory
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class UserServiceClient : System.IDisposable
    {
        /// <summary>
        /// Shared by every call on this instance and never replaced after construction. Because
        /// request URLs stay relative, its BaseAddress decides which host is called.
        /// </summary>
        private System.Net.Http.HttpClient _httpClient;
        /// <summary>
        /// Wrapped in Lazy so CreateSerializerSettings runs at most once, on the first
        /// serialization or the first read of JsonSerializerSettings. Later calls reuse the same
        /// settings object.
        /// </summary>
        private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;
        /// <summary>
        /// Its token is what the overloads without a token pass on, so every such call on this
        /// instance shares one cancellation source.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationTokenSource = new System.Threading.CancellationTokenSource();

        public UserServiceClient(System.Net.Http.HttpClient httpClient)
        {
            _httpClient = httpClient;
            // Only the factory delegate is stored here; no settings object exists until
            // _settings.Value is first read.
            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(CreateSerializerSettings);
        }
        
        /// <summary>
        /// Returns default Newtonsoft settings with no converters or naming rules, so bodies are
        /// serialized with Json.NET defaults.
        /// </summary>
        private Newtonsoft.Json.JsonSerializerSettings CreateSerializerSettings()
        {
            return new Newtonsoft.Json.JsonSerializerSettings();
        }

        /// <returns>Returns a JsonSerializerSettings object that will be used to serialize/deserialize JSON objects. Obtained by calling <see cref="CreateSerializerSettings" />.</returns>
        protected Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }

        /// <summary>
        /// Runs after the endpoint path is built and before it is turned into a Uri. That order
        /// lets it rewrite the path in place. Only the builder is changed here; the client and
        /// request pass through untouched.
        /// </summary>
        private void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, System.Text.StringBuilder urlBuilder)
        {
            // Inserting at index 0 prefixes the whole path. For example, "agents/{id}" becomes
            // "user-accounts-manager/agents/{id}".
            urlBuilder.Insert(0, "user-accounts-manager/");
        }

        /// <param name="agentId">Unique Identifier for Agent</param>
        /// <returns>Agent object</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Agent> GetAgentAsync(System.Guid agentId)
        {
            // Forwards to the full overload with the instance-wide token, so cancelling that
            // source cancels this call too.
            return GetAgentAsync(agentId, _cancellationTokenSource.Token);
        }

        /// <param name="agentId">Unique Identifier for Agent</param>
        /// <returns>Agent object</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Agent> GetAgentAsync(System.Guid agentId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            // The path stays relative and gains its service prefix later, in PrepareRequest.
            urlBuilder_.Append("agents/");
            // The id is formatted with the invariant culture and then escaped. Escaping keeps any
            // reserved character from splitting the path segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(agentId, System.Globalization.CultureInfo.InvariantCulture)));

            var client_ = _httpClient;
            // Stays false, so the finally block below leaves the injected HttpClient open; its
            // lifetime belongs to whoever passed it in.
            bool disposeClient_ = false;
            try
            {
                // The request is disposed when this block ends, after the whole response has been
                // handled, so it can still be read while an exception is being built.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Sets the media type the caller sends in its Accept header; the response body
                    // is still read through ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
        
                    // Must come before ToString below, or the service prefix would be missing from
                    // the sent URL.
                    PrepareRequest(client_, request_, urlBuilder_);
        
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path. HttpClient then resolves it
                    // against its BaseAddress, and it throws if no base address is set.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
        
                    // ResponseHeadersRead returns as soon as the headers arrive, with the body
                    // still unread. The response therefore has to stay open until the branches
                    // below have read it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Stays true, so the finally block below always disposes the response once a
                    // branch has returned or thrown.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary for
                        // exceptions and the reader. If both have the same name, the content
                        // header's value wins, because it is written second.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
        
                        // The numeric status picks the branch. The checks run in the order 200,
                        // 400, 500, 401, 403, and anything else falls to the final else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // Only status 200 is read as an Agent; other 2xx codes such as 201 or
                            // 204 take the unexpected-status branch.
                            var objectResponse_ = await ReadObjectResponseAsync<Agent>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body deserializes to null, such as the JSON literal
                            // null, is treated as an error rather than returned. Callers therefore
                            // never get a null Agent back.
                            if (objectResponse_.Object == null)
                            {
                                // For this GET request, Content is not StringContent, so the
                                // request body argument is null.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The only normal exit; every other path through this method throws.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // A 400 body is read as an ErrorModel. The typed exception is thrown
                            // only when that model is present; an empty body gives the plain
                            // ApiException above.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries both the parsed ErrorModel and its raw
                            // text, so callers can inspect either one.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Same pattern as 400, with "Server Error" as the message.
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
                            // A 401 body is handled the same way, with "Unauthorized" as the
                            // message.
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
                            // A 403 body is handled the same way, with "Forbidden" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // For example, a 404 ends up here. Its body is read as raw text with
                            // no deserialization, or left null when there is no content.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The status code is put into the message, so a 404 reads "The HTTP
                            // status code of the response was not expected (404)."
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Runs after a branch has returned or thrown, so the streamed body has
                        // already been read before the response is released.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never runs here, because disposeClient_ is set to false above and not changed.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="agentId">Unique Identifier for Agent</param>
        /// <returns>Successful request, agent edited</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Agent> EditAgentAsync(System.Guid agentId, EditAgentCommand body)
        {
            // Same forwarding as GetAgentAsync: the instance-wide token is used for this call.
            return EditAgentAsync(agentId, body, _cancellationTokenSource.Token);
        }

        /// <param name="agentId">Unique Identifier for Agent</param>
        /// <returns>Successful request, agent edited</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Agent> EditAgentAsync(System.Guid agentId, EditAgentCommand body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("agents/");
            // Builds the same "agents/{id}" path as GetAgentAsync; only the method and the body
            // differ.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(agentId, System.Globalization.CultureInfo.InvariantCulture)));

            var client_ = _httpClient;
            bool disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The command is serialized with the lazily created default settings. If body
                    // is null, Json.NET produces the text "null", and that text is sent.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    // Replacing the ContentType declares the payload as application/json, which
                    // matches the serialized text.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    // PATCH targets the same resource path as the GET, with the edit carried in
                    // the JSON body.
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
        
                    // As in GetAgentAsync, this must run before the builder is turned into a
                    // string.
                    PrepareRequest(client_, request_, urlBuilder_);
        
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
        
                    // Headers-only completion again. The finally block below keeps the response
                    // open until the chosen branch has finished reading it.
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
                            // A successful edit returns the updated Agent from the 200 body, and
                            // is read the same way as in GetAgentAsync.
                            var objectResponse_ = await ReadObjectResponseAsync<Agent>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // Because the request content here is StringContent, this
                                // exception and those below include the serialized command. That
                                // makes a failed edit easier to diagnose.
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
                            // Status checks and exception types are the same as in GetAgentAsync;
                            // only the request body differs.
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
                            // Unlisted statuses, including 2xx codes other than 200, get their raw
                            // body text and no deserialization.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Always disposes the response once a branch has returned or thrown.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The injected client is left open here as well, because disposeClient_ is never
                // set to true.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="email">User agent's email address</param>
        /// <returns>Agent object</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Agent> GetAgentByEmailAsync(string email)
        {
            // Forwards to the overload that takes a token, passing the instance-wide token as the
            // other short overloads do.
            return GetAgentByEmailAsync(email, _cancellationTokenSource.Token);
        }
    }
}
