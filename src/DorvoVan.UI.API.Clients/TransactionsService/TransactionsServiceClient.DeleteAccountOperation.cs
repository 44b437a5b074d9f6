/*
 * Sends account requests for an individual to a transactions service over a shared HttpClient and
 * turns each HTTP status into either a normal result or an ApiException. Each async method escapes
 * the ids into a relative path and builds a request. It lets PrepareRequest see the URL builder
 * before the URL is fixed, then sends with the caller's token. It copies the response and content
 * headers into one dictionary, then branches on the numeric status code. The token-less overloads
 * reuse the token of the shared _cancellationTokenSource, so cancelling that source cancels every
 * call made through them.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{

    public partial class TransactionsServiceClient
    {
        /// <summary>
        /// Sends the serialized command as a PATCH to
        /// individuals/{individualId}/accounts/{accountId} and completes with no value only when
        /// the server answers 200. Every other status ends in an ApiException. 400, 500, 401 and
        /// 403 try to carry a parsed ErrorModel; anything else carries the raw body text.
        /// </summary>
        public virtual async global::System.Threading.Tasks.Task UpdateAccountAsync(global::System.Guid accountId, string individualId, UpdateAccountCommand body, global::System.Threading.CancellationToken cancellationToken)
        {
            // Only the string id can be null, since the Guid cannot. An empty string still passes
            // this check and produces the path "individuals//accounts/{accountId}".
            if (individualId == null)
                throw new global::System.ArgumentNullException("individualId");

            // The path has no leading slash or host, so it stays relative. Each id is escaped
            // after ConvertToString with the invariant culture, so characters such as '/' or '?'
            // in individualId become percent-escapes rather than new path segments or a query.
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/accounts/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(accountId, global::System.Globalization.CultureInfo.InvariantCulture)));

            // The client is the instance-wide _httpClient. disposeClient_ stays false here, so the
            // finally block below never disposes it and later calls can reuse it.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // The body is serialized with the instance's shared settings. A null body
                    // still goes out, because Newtonsoft writes null as the JSON text "null".
                    var content_ = new global::System.Net.Http.StringContent(global::Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    // Replacing the header drops the text/plain media type and charset parameter
                    // that StringContent sets by default, so the server sees plain
                    // application/json.
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    // HttpMethod has no built-in PATCH member on every target framework, so the
                    // method is created from its name.
                    request_.Method = new global::System.Net.Http.HttpMethod("PATCH");

                    // PrepareRequest runs before the builder is turned into a string, so any
                    // change it makes to urlBuilder_ ends up in the sent URL.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // A relative URI here is resolved by HttpClient against its BaseAddress.
                    // Without a BaseAddress, sending a relative URI fails.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // SendAsync returns once the headers arrive and leaves the body unread. This
                    // is why the response must stay alive until the branches below have read it,
                    // and why it is disposed in the finally block.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers are merged in through the indexer, so a content header
                        // with the same key as a response header replaces that entry instead of
                        // throwing.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The cast gives the raw numeric code, so status codes with no named enum
                        // member still reach the final else branch.
                        var status_ = (int)response_.StatusCode;
                        // 200 is the only success. A 204 No Content, for example, falls through to
                        // the final else branch and throws "The HTTP status code of the response
                        // was not expected (204)."
                        if (status_ == 200)
                        {
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The error branches for 400, 500, 401 and 403 differ only in the
                            // message passed to ApiException<ErrorModel>. Each first reads the
                            // body as an ErrorModel and keeps its text for the exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // An error status whose body yields no ErrorModel still throws, as
                                // a plain ApiException holding the raw text. The request body is
                                // re-read only when it is StringContent, as it is for this PATCH.
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any unlisted status, such as 404, is reported with the body read as
                            // a string. That string is null only when the response has no content
                            // object.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is always true at this point, so the response is
                        // released on every path, including thrown exceptions.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is left open.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Forwards to the overload below with the shared source's token, so this call can only be
        /// cancelled through _cancellationTokenSource.
        /// </summary>
        public virtual global::System.Threading.Tasks.Task<LedgerUpdateOperation> StartDeleteAccountOperationAsync(global::System.Guid individualId, global::System.Guid accountId)
        {
            return StartDeleteAccountOperationAsync(individualId, accountId, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Starts an account deletion by sending DELETE to
        /// individuals/{individualId}/accounts/{accountId}/async. Success is only a 202 whose body
        /// parses into a LedgerUpdateOperation, which is what the method returns. Both ids are
        /// Guids, so no null check is needed before the path is built.
        /// </summary>
        public virtual async global::System.Threading.Tasks.Task<LedgerUpdateOperation> StartDeleteAccountOperationAsync(global::System.Guid individualId, global::System.Guid accountId, global::System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/accounts/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(accountId, global::System.Globalization.CultureInfo.InvariantCulture)));
            // With individualId 1111…, accountId 2222…, the path becomes
            // "individuals/1111…/accounts/2222…/async". It is resolved against the client's base
            // address like the PATCH path.
            urlBuilder_.Append("/async");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new global::System.Net.Http.HttpMethod("DELETE");
                    // The Accept header asks for text/plain, yet a 202 body is still read as a
                    // LedgerUpdateOperation through ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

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

                        var status_ = (int)response_.StatusCode;
                        // Only 202 counts as success here. A 200 or 204 from the delete endpoint
                        // goes to the final else branch and throws.
                        if (status_ == 202)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<LedgerUpdateOperation>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // A 202 with a body that gives no object is treated as an error.
                                // The request-body part of the exception is null because this
                                // DELETE sets no content.
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Disposing the response in the finally block is safe here because the
                            // object has already been read from the body.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The 400, 500, 401 and 403 branches mirror the ones in
                            // UpdateAccountAsync. The only difference is that the exception's
                            // request-body text is always null for this bodiless DELETE.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Unlisted statuses keep the raw body text, or null if there is no
                            // content, so callers can inspect what the server sent.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new global::DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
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
        /// Forwards to the token-taking overload with the shared source's token, like the delete
        /// overload above. Cancelling _cancellationTokenSource therefore also cancels this call.
        /// </summary>
        public virtual global::System.Threading.Tasks.Task<global::System.Collections.Generic.ICollection<CredentialToken>> GetCredentialTokensAsync(global::System.Guid individualId, global::System.Guid accountId)
        {
            return GetCredentialTokensAsync(individualId, accountId, _cancellationTokenSource.Token);
        }
    }
}
