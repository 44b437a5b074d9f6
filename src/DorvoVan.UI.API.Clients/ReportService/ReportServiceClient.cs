
/*
 * Wraps the report service's HTTP endpoints for an individual's report configuration overrides.
 * Each async method builds a relative URL, lets PrepareRequest put the "report-service/" prefix in
 * front of it, sends the request through the injected HttpClient and turns the status code into a
 * return value or an ApiException. The overloads without a token forward to the token-taking ones,
 * passing the token of the shared cancellation source. Request bodies are serialized with the
 * lazily built settings in _settings. The read and update calls follow the same steps: merge the
 * response headers, branch on the status, then dispose the response in a finally block.
 */
namespace DorvoVan.UI.API.Clients.ReportService {
    [global::System.CodeDom.Compiler.GeneratedCode("NSwag", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ReportServiceClient : System.IDisposable
    {
        /// <summary>
        /// Every request goes through this client as given; because the request URIs are relative,
        /// the client needs a BaseAddress for SendAsync to succeed, and this class never disposes
        /// it since disposeClient_ stays false in each method.
        /// </summary>
        private System.Net.Http.HttpClient _httpClient;
        /// <summary>
        /// Built on first use, either from JsonSerializerSettings or from the first serializing
        /// call, so construction does no work for it. Lazy's default mode makes that first creation
        /// thread-safe, and later reads return the same instance.
        /// </summary>
        private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;
        /// <summary>
        /// The overloads without a token all use this shared source; CancelPendingRequests cancels
        /// and replaces it.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationTokenSource = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// Stores the client and sets up the deferred settings factory; CreateSerializerSettings
        /// does not run here, and no request is sent.
        /// </summary>
        public ReportServiceClient(System.Net.Http.HttpClient httpClient)
        {
            _httpClient = httpClient;
            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(CreateSerializerSettings);
        }

        /// <summary>
        /// Returns Newtonsoft's default settings with nothing customized; through _settings it runs
        /// at most once per client instance.
        /// </summary>
        private Newtonsoft.Json.JsonSerializerSettings CreateSerializerSettings()
        {
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            return settings;
        }
    
        /// <summary>
        /// Derived classes get the very instance used for serialization, so changing a property on
        /// it alters every later request body this client sends.
        /// </summary>
        protected Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings => _settings.Value;

        /// <summary>
        /// Edits the builder in place, so "individuals/abc/report-configuration-overrides" becomes
        /// "report-service/individuals/abc/report-configuration-overrides". Callers must call it
        /// before urlBuilder_.ToString(), or the prefix is missing from the URI; the client and
        /// request arguments are accepted but not touched.
        /// </summary>
        private void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, System.Text.StringBuilder urlBuilder)
        {
            urlBuilder.Insert(0, "report-service/");
        }

        /// <summary>
        /// Cancellable only through the shared source, since it passes that source's current token.
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserReportOverridesModel>> GetUserReportOverridesAsync(System.Guid individualId)
        {
            return GetUserReportOverridesAsync(individualId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Resolves to the deserialized override collection only on status 200 with a non-null
        /// body; every other outcome, including a null body on 200, ends in an ApiException or
        /// ApiException&lt;ErrorModel&gt;.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserReportOverridesModel>> GetUserReportOverridesAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The id is converted with the invariant culture and percent-escaped, so the path
            // segment cannot pick up culture-specific formatting or break the URL structure.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/report-configuration-overrides");
            var client_ = _httpClient;
            // Stays false on every path here, so the finally block below never disposes the shared
            // client; its lifetime belongs to whoever passed it in.
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Only text/plain is advertised in Accept, even though the 200 body is read as
                    // an object below.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // Must come before the URL string is taken on the next lines; the prefix is
                    // inserted into the builder, not into the finished URI.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets the prefixed relative path through, and HttpClient
                    // resolves it against its BaseAddress when sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead makes SendAsync return as soon as the headers arrive,
                    // with the body still unread; that is why the response is disposed in the
                    // finally block below and not earlier. The token cancels both the send and the
                    // later body reads.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are collected first; content headers are then written
                        // over them, so a key present in both keeps the content header's values.
                        // Every exception below carries this merged dictionary.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                            {
                                headers_[item_.Key] = item_.Value;
                            }
                        }
    
                        // The branches test 200, then 400, 500, 401 and 403; any other code, such
                        // as 404 or 204, drops to the final else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<UserReportOverridesModel>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body yields no object is treated as an error, not
                            // returned as null.
                            if (objectResponse_.Object == null)
                            {
                                // The request body goes into the exception only when the content
                                // is StringContent; this GET sets no content, so that argument is
                                // null here.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // On 400 the body is read as an ErrorModel; a missing model gives the
                            // untyped exception, otherwise the typed one carrying the model is
                            // thrown.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Callers can catch ApiException<ErrorModel> to get the parsed error
                            // from its payload, alongside the raw text, status 400 and headers.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Same handling as 400, labelled "Server Error" for status 500.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // Same handling for 401, so an authorization failure surfaces as a
                            // typed exception holding the ErrorModel.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // Same handling for 403, labelled "Forbidden".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Unexpected codes get no deserialization: the body is read as raw
                            // text (null if there is no content) and the code is put in the
                            // message, e.g. "(404)".
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Always true here, so the response is released on every exit path,
                        // including all the throws above.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true with the flag as set above, so this finally leaves the client open.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        public virtual System.Threading.Tasks.Task UpdateUserReportOverridesAsync(System.Guid individualId, UpdateUserReportOverridesCommand body)
        {
            return UpdateUserReportOverridesAsync(individualId, body, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Sends the command as JSON with PUT; it completes only on status 200, and every other
        /// status, including other 2xx codes such as 204, ends in an exception.
        /// </summary>
        public virtual async System.Threading.Tasks.Task UpdateUserReportOverridesAsync(System.Guid individualId, UpdateUserReportOverridesCommand body, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/report-configuration-overrides");
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // Uses the shared lazy settings, so the first update on an instance creates
                    // them; a null body serializes to the JSON text "null" and is still sent.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    // StringContent starts with a text/plain content type, which the next line
                    // replaces.
                    var content_ = new System.Net.Http.StringContent(json_);
                    // Replaced with application/json, which carries no charset parameter.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("PUT");
                    // The prefix has to be inserted before the builder is turned into the URI on
                    // the next lines.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion again, so the response must be disposed in the
                    // finally block whatever branch is taken.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers overwrite response headers with the same key, as in the
                        // GET method.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                            {
                                headers_[item_.Key] = item_.Value;
                            }
                        }
    
                        var status_ = (int)response_.StatusCode;
                        // Success needs exactly 200; the body is never read, and the response is
                        // disposed on the way out.
                        if (status_ == 200)
                        {
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // On 400 the error body is read as an ErrorModel; null gives the
                            // untyped exception, otherwise the typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Here the request content is StringContent, so the exception also
                            // carries the JSON that was sent, which helps relate a 400 to the
                            // exact payload.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Same handling for 500, again including the sent JSON in the
                            // exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // Same handling for 401.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // Same handling for 403.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any other status reads the raw body text for the exception; no model
                            // is parsed.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content!.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Always true here, so the response is disposed after a return or a throw
                        // alike.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true, so the injected client stays open after the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Passes the shared source's token, so this call can only be cancelled through that
        /// source, together with the other overloads that take no token.
        /// </summary>
        public virtual System.Threading.Tasks.Task DeleteYearlyUserReportOverridesAsync(System.Guid individualId, int year)
        {
            return DeleteYearlyUserReportOverridesAsync(individualId, year, _cancellationTokenSource.Token);
        }
    }
}
