/*
 * Wraps the billing discount endpoints on the shared HttpClient: it lists discounts with a GET,
 * creates one by POSTing a JSON-serialized command, and forwards a toggle call using the client's
 * own cancellation token. Each request method builds a relative URL and lets PrepareRequest adjust
 * both the request and the URL builder before the URI is fixed. It then sends the request, reading
 * only the headers first, and merges the response and content headers into one dictionary that
 * goes into every result or exception. The status code decides the outcome: the one accepted
 * success code returns the deserialized model, four error codes throw with a parsed ErrorModel,
 * and any other code throws with the raw body text. The response is disposed on every path; the
 * shared client is left open.
 */
namespace DorvoVan.UI.API.Clients.BillingService {
    public partial class BillingServiceClient : System.IDisposable {

        /// <summary>
        /// Fetches every discount and returns the deserialized collection only on status 200; every
        /// other path ends in an ApiException, so callers never receive a null collection from a
        /// normal return.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<DiscountModel>> GetDiscountsAsync(System.Threading.CancellationToken cancellationToken)
        {
            // The URL is held in a StringBuilder rather than a string so that PrepareRequest can
            // still change it before it is turned into the request URI.
            var url_ = new System.Text.StringBuilder();
            url_.Append("billing/discounts");
            // The client is the shared _httpClient field, and disposeClient_ stays false so the
            // finally block below leaves that shared instance open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The using block keeps the request alive while the exceptions below read its
                // headers and content, and disposes it on both returns and throws.
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The Accept header asks the server for text/plain; the body is still handed
                    // to ReadObjectResponseAsync to be turned into models.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // PrepareRequest runs before url_ is composed, so any change it makes to the
                    // builder ends up in the final URI.
                    PrepareRequest(client_, request_, url_);
                    var url_composed_ = url_.ToString();
                    // The path "billing/discounts" is relative, so HttpClient resolves it against
                    // its BaseAddress; if no BaseAddress is set, SendAsync throws an
                    // InvalidOperationException.
                    request_.RequestUri = new System.Uri(url_composed_, System.UriKind.RelativeOrAbsolute);
                    // With ResponseHeadersRead, SendAsync returns as soon as the headers arrive
                    // and the body is streamed later, which is why the response must stay
                    // undisposed until the body has been read below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // This stays true on every path, so the finally block always disposes the
                    // response after the body has been read or the exception built.
                    bool disposeResponse_ = true;
                    try
                    {
                        // Response headers are copied first, keyed by header name; each value
                        // keeps all entries for that name as a sequence.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            // Content headers such as Content-Type are added after the response
                            // headers and overwrite any entry with the same name, so one
                            // dictionary carries both sets.
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // Only 200 counts as success here; a 204, for example, falls through to
                        // the final else branch and throws as an unexpected status.
                        if (status_ == 200)
                        {
                            // ReadObjectResponseAsync returns both the deserialized Object and the
                            // Text it read, and the Text is passed into every exception so the raw
                            // body is not lost.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<DiscountModel>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // When the read yields no object, the method throws instead of
                            // returning null, even though the status was 200.
                            if (objectResponse_.Object == null)
                            {
                                // For this GET the request has no content, so the StringContent
                                // test fails and the last argument is null.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // A 400 body is read as an ErrorModel; if no object comes back, the
                            // untyped ApiException below is thrown with only the text.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed ApiException<ErrorModel> carries the parsed error, so
                            // callers can catch that type and inspect the server's details; only
                            // the message text differs between the four error branches.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // 500 follows the same pattern as 400 and differs only in the message
                            // "Server Error".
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
                            // 401 is checked after 500; the order does not matter because each
                            // branch tests one exact code.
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
                            // 403 is the last code that gets a typed error; any code not listed
                            // above goes to the final else branch.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // In the fallback branch the body is read as a plain string without
                            // parsing; when there is no content, responseData_ is null.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // For a 404, for example, the message becomes "The HTTP status code of
                            // the response was not expected (404)." and carries the raw body text.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // This runs after a return or any throw above, releasing the streamed
                        // response that ResponseHeadersRead left open.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Because disposeClient_ is never set to true, the shared client survives this
                // call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// This convenience overload uses the token from _cancellationTokenSource instead of one
        /// supplied by the caller.
        /// </summary>
        public virtual System.Threading.Tasks.Task<DiscountModel> CreateDiscountAsync(CreateDiscountCommand body)
        {
            return CreateDiscountAsync(body, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Posts a create command and returns the created discount only on status 201; the error
        /// handling mirrors GetDiscountsAsync.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<DiscountModel> CreateDiscountAsync(CreateDiscountCommand body, System.Threading.CancellationToken cancellationToken)
        {
            var url_ = new System.Text.StringBuilder();
            // The create endpoint is a sub-path of the list endpoint, and it is also relative and
            // resolved against the client's BaseAddress.
            url_.Append("billing/discounts/create");
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    // The command is serialized with _settings.Value; a null body is serialized by
                    // Newtonsoft as the JSON text null and still sent.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    // StringContent encodes the JSON as UTF-8 and defaults to a text/plain content
                    // type, which the next line replaces.
                    var content_ = new System.Net.Http.StringContent(json_);
                    // Parsing "application/json" sets the media type without a charset parameter.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    // The content is attached before PrepareRequest runs, so PrepareRequest sees
                    // the complete request, body included.
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // As in GetDiscountsAsync, PrepareRequest may still change url_ before the URI
                    // is fixed.
                    PrepareRequest(client_, request_, url_);
                    var url_composed_ = url_.ToString();
                    request_.RequestUri = new System.Uri(url_composed_, System.UriKind.RelativeOrAbsolute);
                    // The cancellation token covers the send here and is passed on to the body
                    // reads below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    bool disposeResponse_ = true;
                    try
                    {
                        // Headers are merged the same way as in GetDiscountsAsync, with content
                        // headers overwriting response headers of the same name.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // Only 201 counts as success for a create; a 200 reply falls to the final
                        // else branch and throws as an unexpected status.
                        if (status_ == 201)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<DiscountModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // The request content here is StringContent, so the serialized
                                // command JSON is read back and attached to the exception.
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
                            // A validation failure on the command arrives as a 400 and reaches the
                            // caller as ApiException<ErrorModel> with the server's details.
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
                            // Any unlisted status, including a 2xx other than 201, ends here with
                            // the raw body text.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed whether the created model was returned or an
                        // exception was thrown.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is left open here as well.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Forwards to the token-taking overload with the token from _cancellationTokenSource.
        /// </summary>
        public virtual System.Threading.Tasks.Task ToggleDiscountAsync(ToggleDiscountCommand body)
        {
            return ToggleDiscountAsync(body, _cancellationTokenSource.Token);
        }
    }
}
