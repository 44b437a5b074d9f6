/*
 * Calls an HTTP user service to look up a user by email, read a voyager consent record and update
 * it with a JSON PATCH, and holds the helpers those calls share. Each call builds a relative URL
 * from values escaped through ConvertToString and sends it through the shared _httpClient. It
 * merges response and content headers, then branches on the status code. On 200 it returns the
 * result. On 400, 401, 403 and 500 it reads an ErrorModel via ReadObjectResponseAsync and throws
 * it as ApiException<ErrorModel>, and any other code throws ApiException with the raw body. The
 * overloads without a token use the token of _cancellationTokenSource, which CancelPendingRequests
 * cancels and replaces and Dispose cancels along with disposing the client.
 */
namespace DorvoVan.UI.API.Clients.UserService {
    using DorvoVan.UI.API.Clients.Exceptions;
    
    
    public partial class UserServiceClient : System.IDisposable {

        /// <summary>
        /// Looks up a user with GET users?email=... and returns the deserialized ApplicationUserDto
        /// on 200. Every other outcome throws ApiException, including a 200 whose body deserializes
        /// to null. The token reaches both SendAsync and the body read.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<ApplicationUserDto> GetUserByEmailAsync(string email, System.Threading.CancellationToken cancellationToken) {
            // Only null is rejected; an empty string passes and is sent as email= with no value.
            if ((email == null)) {
                throw new System.ArgumentNullException("email");
            }
            
            System.Text.StringBuilder urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users");
            urlBuilder_.Append('?');
            urlBuilder_.Append(System.Uri.EscapeDataString("email")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(email, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            // Drops the trailing '&' left by the last pair, giving users?email=a%20b%40x.io. This
            // relies on at least one pair having been appended, which always holds here.
            urlBuilder_.Length--;
            
            // The client is the class-wide instance and disposeClient_ stays false, so the finally
            // block at the end never disposes it; only Dispose does.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try {
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Accept asks for text/plain, yet a 200 body is still parsed as JSON by
                    // ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ ends up in the request URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets the relative path through unchanged; HttpClient
                    // combines a relative URI with its BaseAddress.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead returns once headers arrive and leaves the body unread.
                    // This is why the response is disposed in the finally below even when reading
                    // the body throws.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try {
                        // Response headers go in first and content headers are copied over them,
                        // so a content header replaces a response header of the same name. The
                        // merged map is attached to every exception thrown below.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        // Codes are tested in the order 200, 400, 500, 401, 403. Anything else,
                        // including other 2xx codes such as 204, reaches the last branch and
                        // throws.
                        var status_ = ((int)response_.StatusCode);
                        if (status_ == 200) {
                            var objectResponse_ = await ReadObjectResponseAsync<ApplicationUserDto>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 with no content, or with a body that reads as JSON null,
                            // yields a null object here and is raised as an error rather than
                            // returned.
                            if (objectResponse_.Object == null) {
                                // The request body is attached only when it is StringContent; for
                                // this GET there is none, so null is passed.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        } else {
                            if (status_ == 400) {
                                // Error codes expect an ErrorModel body. If that body is not valid
                                // JSON, ReadObjectResponseAsync throws its own ApiException before
                                // this branch can.
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null) {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                // The parsed ErrorModel is handed to ApiException<ErrorModel> next
                                // to the status and raw text, so callers can read the server's
                                // error details.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                if (status_ == 500) {
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null) {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    if (status_ == 401) {
                                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                        if (objectResponse_.Object == null) {
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    else
                                    {
                                        if (status_ == 403) {
                                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                            if (objectResponse_.Object == null) {
                                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                            }
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        else
                                        {
                                            // Codes outside the listed ones are not parsed. The
                                            // raw body is read as text for the exception, or null
                                            // when there is no content.
                                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        // This flag is always true here, so the response and its streamed body are
                        // released on every path, return or throw.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally {
                if (disposeClient_)
                    client_.Dispose();
            }
        }
        
        /// <param name="userId">user id (required)</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<VoyagerConsent> GetVoyagerConsentAsync(string userId) {
            // Takes the class-wide token at call time. A later CancelPendingRequests cancels this
            // request, while requests started after it use the replacement source.
            return GetVoyagerConsentAsync(userId, _cancellationTokenSource.Token);
        }
        
        /// <param name="userId">user id (required)</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<VoyagerConsent> GetVoyagerConsentAsync(string userId, System.Threading.CancellationToken cancellationToken) {
            // userId must not be null; it is sent as one escaped path segment.
            if ((userId == null)) {
                throw new System.ArgumentNullException("userId");
            }
            
            System.Text.StringBuilder urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users/");
            // Escaping keeps the id in one segment: an id of a/b becomes
            // users/a%2Fb/voyagerConsent instead of adding a path level.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/voyagerConsent");
            
            var client_ = _httpClient;
            var disposeClient_ = false;
            try {
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try {
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        // Status handling matches the user lookup, with VoyagerConsent as the type
                        // read on 200.
                        var status_ = ((int)response_.StatusCode);
                        if (status_ == 200) {
                            var objectResponse_ = await ReadObjectResponseAsync<VoyagerConsent>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body is empty or null is raised as an error, so callers
                            // never receive a null consent.
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        } else {
                            if (status_ == 400) {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null) {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                if (status_ == 500) {
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null) {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    if (status_ == 401) {
                                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                        if (objectResponse_.Object == null) {
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    else
                                    {
                                        if (status_ == 403) {
                                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                            if (objectResponse_.Object == null) {
                                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                            }
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                        else
                                        {
                                            // Any other code, for example 404, throws here with
                                            // the raw response text.
                                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally {
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally {
                if (disposeClient_)
                    client_.Dispose();
            }
        }
        
        /// <param name="userId">user id (required)</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task UpdateVoyagerConsentAsync(string userId, UpdateVoyagerConsentCommand body) {
            // Delegates with the class-wide token, with the same cancellation timing as the
            // consent read.
            return UpdateVoyagerConsentAsync(userId, body, _cancellationTokenSource.Token);
        }

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task UpdateVoyagerConsentAsync(string userId, UpdateVoyagerConsentCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // Sends body as JSON with PATCH users/{userId}/voyagerConsent. It returns on 200
            // without reading a body and throws ApiException for every other code. Only userId is
            // checked; a null body is serialized by Newtonsoft as the JSON literal null and sent.
            if (userId == null)
                throw new System.ArgumentNullException("userId");

            // Builds the same path as the consent read, so GET and PATCH address one resource.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/voyagerConsent");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The body is serialized before anything is sent, so a serialization failure
                    // throws before any network call.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    // StringContent starts out as text/plain; replacing the type makes the server
                    // read JSON, and the new header carries no charset parameter.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    // Unlike the two reads, no Accept header is added for this request.
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");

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
                        // Only 200 counts as success; a 204 falls to the last branch and throws.
                        if (status_ == 200)
                        {
                            // A body sent with the 200 is ignored and released by the finally
                            // block.
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // Here request_.Content is the StringContent built above, so the
                                // JSON that was sent is read back into each exception.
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
        /// Cancels every request that took its token from the current source, then installs a new
        /// source so later token-less calls do not start out cancelled. The order matters:
        /// replacing first would leave in-flight requests running.
        /// </summary>
        public void CancelPendingRequests()
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
        }

        /// <summary>
        /// Cancels the token source, cancels all requests pending on the shared client, then
        /// disposes the client. The token source is left cancelled, so token-less calls made
        /// afterwards receive an already cancelled token.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource?.Cancel();
            _httpClient?.CancelPendingRequests();
            _httpClient?.Dispose();
        }

        /// <summary>
        /// Pairs a deserialized body with its raw text. Text is filled only when the body was read
        /// as a string, and is empty when the body was streamed or absent.
        /// </summary>
        protected struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText)
            {
                this.Object = responseObject;
                this.Text = responseText;
            }

            public T Object { get; }

            public string Text { get; }
        }

        /// <summary>
        /// When false, bodies are deserialized straight from the stream and not kept, so exceptions
        /// built from the result carry empty response text. When true, the whole body is buffered
        /// and kept for those exceptions.
        /// </summary>
        public bool ReadResponseAsString { get; set; } = false;

        protected virtual async System.Threading.Tasks.Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(System.Net.Http.HttpResponseMessage response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Threading.CancellationToken cancellationToken)
        {
            // With no response or no content the result is default(T) with empty text. For the
            // reference types the callers use that is null, which they report as an unexpected
            // null response.
            if (response == null || response.Content == null)
            {
                return new ObjectResponseResult<T>(default(T), string.Empty);
            }

            if (ReadResponseAsString)
            {
                // Buffers the whole body before parsing so the text survives a parse failure and
                // can go into the exception.
                var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    // Responses are read with JsonSerializerSettings, a different member from the
                    // _settings used to serialize request bodies.
                    var typedBody = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
                    return new ObjectResponseResult<T>(typedBody, responseText);
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    // Only JSON errors are wrapped: the status code, raw text and headers go with
                    // the original exception as inner cause. Other failures propagate unchanged.
                    var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException(message, (int)response.StatusCode, responseText, headers, exception);
                }
            }
            else
            {
                try
                {
                    // Streams the body through a reader chain disposed in reverse order. Nothing
                    // is buffered, so the text is not available afterwards.
                    using (var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var streamReader = new System.IO.StreamReader(responseStream))
                    using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(streamReader))
                    {
                        // A serializer is created for each call from JsonSerializerSettings.
                        var serializer = Newtonsoft.Json.JsonSerializer.Create(JsonSerializerSettings);
                        var typedBody = serializer.Deserialize<T>(jsonTextReader);
                        return new ObjectResponseResult<T>(typedBody, string.Empty);
                    }
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body stream as " + typeof(T).FullName + ".";
                    // The text argument is empty because the streamed body was never kept.
                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException(message, (int)response.StatusCode, string.Empty, headers, exception);
                }
            }
        }

        /// <summary>
        /// Turns a value into the text placed in a URL, and null becomes an empty string. Callers
        /// pass the invariant culture, so numbers and dates do not change with the machine's
        /// locale.
        /// </summary>
        private string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return "";
            }

            // An enum member is sent by its EnumMember value when it has one, otherwise by its
            // underlying number. With DarkRed = 2 marked [EnumMember(Value = "dark-red")] and Blue
            // = 3 unmarked, DarkRed gives dark-red and Blue gives 3.
            if (value is System.Enum)
            {
                var name = System.Enum.GetName(value.GetType(), value);
                // A value with no declared name, such as a number cast to the enum, skips this
                // block and reaches Convert.ToString at the end.
                if (name != null)
                {
                    var field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
                    if (field != null)
                    {
                        var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute)) as System.Runtime.Serialization.EnumMemberAttribute;
                        if (attribute != null)
                        {
                            // An attribute with a null Value falls back to the member name.
                            return attribute.Value != null ? attribute.Value : name;
                        }
                    }

                    // Changing to the underlying integral type makes Convert.ToString print the
                    // number rather than the name.
                    var converted = System.Convert.ToString(System.Convert.ChangeType(value, System.Enum.GetUnderlyingType(value.GetType()), cultureInfo));
                    return converted == null ? string.Empty : converted;
                }
            }
            else if (value is bool)
            {
                // bool is lowered to true or false, since Convert.ToString yields True or False.
                return System.Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
            }
            else if (value is byte[])
            {
                // Byte arrays become Base64 text; the caller escapes it again, so + and / turn
                // into %2B and %2F.
                return System.Convert.ToBase64String((byte[])value);
            }
            else if (value is string[])
            {
                // string arrays are joined with commas without escaping each part, and null
                // elements join as empty text: {"a", null, "b"} gives a,,b.
                return string.Join(",", (string[])value);
            }
            else if (value.GetType().IsArray)
            {
                // Other arrays are converted element by element through this same method, so int[]
                // {1, 2} gives 1,2 and an enum array follows the enum rules above.
                var valueArray = (System.Array)value;
                var valueTextArray = new string[valueArray.Length];
                for (var i = 0; i < valueArray.Length; i++)
                {
                    valueTextArray[i] = ConvertToString(valueArray.GetValue(i), cultureInfo);
                }
                return string.Join(",", valueTextArray);
            }

            // Everything else, strings included, goes through Convert.ToString with the given
            // culture: with the invariant culture, 1.5 gives 1.5 on any machine.
            var result = System.Convert.ToString(value, cultureInfo);
            return result == null ? "" : result;
        }
    }
}
