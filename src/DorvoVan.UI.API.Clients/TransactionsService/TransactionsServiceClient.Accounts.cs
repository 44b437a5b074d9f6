/*
 * Sends account requests for an individual to the transactions service: a bulk create by POST and
 * a single delete by DELETE, plus short overloads that forward with a token from
 * _cancellationTokenSource. Each full method builds a relative path in a StringBuilder, hands
 * client, request and builder to PrepareRequest, sends through the shared _httpClient, and then
 * maps the status code to either a return or an ApiException. Response and content headers are
 * merged into one dictionary that travels with every exception. Error bodies for 400, 401, 403 and
 * 500 are read as ErrorModel through ReadObjectResponseAsync, and request bodies are serialized
 * with _settings.Value.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService {
    public partial class TransactionsServiceClient : System.IDisposable {
        /// <summary>
        /// Posts body as JSON to individuals/{individualId}/accounts/bulk and returns the
        /// deserialized collection only when the status is 201. Every other status, and a 201 whose
        /// body yields no object, ends in an ApiException, so a caller never receives null from
        /// this method.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<CryptoPlatformAccountDTO>> CreateAccountsAsync(System.Guid individualId, CreateAccountsCommand body, System.Threading.CancellationToken cancellationToken) {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // The Guid is turned into text by ConvertToString with the invariant culture and then
            // percent-escaped, so reserved characters cannot add path segments; the result is a
            // single path segment between "individuals/" and "/accounts/bulk".
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/accounts/bulk");
            // disposeClient_ stays false, so the finally at the end of the method leaves the
            // shared client open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try {
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    // The whole body is serialized up front with the class's Newtonsoft settings;
                    // a null body becomes the JSON literal null rather than an empty request.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    // The Accept header asks for text/plain, while the 201 body is still handed to
                    // ReadObjectResponseAsync for deserialization.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ ends up in the request URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above; when the path is
                    // relative, HttpClient resolves it against its BaseAddress during SendAsync.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // ResponseHeadersRead makes SendAsync return once headers arrive, and the body
                    // is read later by ReadObjectResponseAsync or ReadAsStringAsync. For that
                    // reason the response must stay undisposed until the finally below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try {
                        // Response headers go in first; content headers are then written with the
                        // indexer, so a key present in both ends up holding the content header's
                        // values.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        var status_ = (int)response_.StatusCode;
                        // 201 is the only success code for this call; a 200 reply would fall
                        // through to the final else and throw.
                        if (status_ == 201) {
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<CryptoPlatformAccountDTO>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // Whenever ReadObjectResponseAsync yields no object, the call fails
                            // here with the raw text attached instead of returning null.
                            if (objectResponse_.Object == null) {
                                // Each exception carries the status, raw response text, merged
                                // headers, request URI and request headers. For StringContent it
                                // also carries the request body, read back as a string, so the
                                // JSON that was sent can be inspected.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400) {
                            // The 400 body is read as ErrorModel so the typed exception below can
                            // expose the server's error object to callers.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            // ApiException<ErrorModel> puts the parsed error object next to the
                            // raw text; callers can catch the generic type to read it.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 500) {
                            // 500 follows the same pattern as 400; only the message differs
                            // ("Server Error").
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 401) {
                            // 401 follows the same pattern as 400, with the message
                            // "Unauthorized".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 403) {
                            // 403 follows the same pattern as 400, with the message "Forbidden".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else {
                            // Any unmatched status reads the raw body as a string, or uses null
                            // when there is no content, without trying to deserialize it. For
                            // example, a 404 produces the message "The HTTP status code of the
                            // response was not expected (404)."
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                    }
                    finally {
                        // disposeResponse_ is never cleared, so the response is disposed on every
                        // path, including each throw, after its body has been read.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally {
                // Because disposeClient_ was set to false, this branch does not dispose the shared
                // _httpClient.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
        /// <param name="individualId">Format - uuid.</param>
        /// <param name="accountId">Format - uuid.</param>
        /// <returns>Indicates that the resource was deleted successfully</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task DeleteAccountAsync(System.Guid individualId, System.Guid accountId) {
            // Forwards to the overload with a CancellationToken, using the token from
            // _cancellationTokenSource, so cancelling that source also cancels this call.
            return DeleteAccountAsync(individualId, accountId, _cancellationTokenSource.Token);
        }

        /// <param name="individualId">Format - uuid.</param>
        /// <param name="accountId">Format - uuid.</param>
        /// <returns>Indicates that the resource was deleted successfully</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task DeleteAccountAsync(System.Guid individualId, System.Guid accountId, System.Threading.CancellationToken cancellationToken) {
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // Both ids are converted and escaped separately, so each one fills exactly one path
            // segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/accounts/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(accountId, System.Globalization.CultureInfo.InvariantCulture)));
            // As in the create call, the shared client is used and is not disposed here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try {
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    // No content is attached, so the request-body argument in every exception
                    // below evaluates to null.
                    request_.Method = new System.Net.Http.HttpMethod("DELETE");
                    // PrepareRequest sees the builder before ToString, so any change it makes to
                    // the path applies to the DELETE.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    // Only headers are awaited here; error bodies are read later in the branches
                    // below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try {
                        // The same header merge as in the create call: content headers overwrite
                        // response headers that share a key.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        var status_ = (int)response_.StatusCode;
                        // Only 200 counts as success. For example, a 204 reply reaches the final
                        // else and throws with "(204)" in the message.
                        if (status_ == 200) {
                            return;
                        }
                        else
                        if (status_ == 400) {
                            // 400 is parsed as ErrorModel; an unparseable or empty result throws
                            // the plain ApiException instead of the typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 500) {
                            // 500 follows the 400 pattern with the message "Server Error".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 401) {
                            // 401 follows the 400 pattern with the message "Unauthorized".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else
                        if (status_ == 403) {
                            // 403 follows the 400 pattern with the message "Forbidden".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                        else {
                            // Any other status attaches the raw body text, or null when there is
                            // no content, to the exception.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_?.RequestUri, request_?.Headers, request_?.Content is System.Net.Http.StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
                        }
                    }
                    finally {
                        // The response is disposed after every branch, including the early return
                        // on 200.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally {
                // disposeClient_ is false, so the shared client survives this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
        /// <param name="accountId">Format - uuid.</param>
        /// <returns>Indicates that the resource was updated successfully</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task UpdateAccountAsync(System.Guid accountId, string individualId, UpdateAccountCommand body) {
            // Forwards with the token from _cancellationTokenSource; individualId is a string here
            // and is passed through unchanged to the overload.
            return UpdateAccountAsync(accountId, individualId, body, _cancellationTokenSource.Token);
        }
    }
}
