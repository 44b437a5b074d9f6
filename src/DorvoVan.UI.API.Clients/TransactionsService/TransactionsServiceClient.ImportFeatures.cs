/*
 * Calls the transactions service over HTTP for the import features of one import token belonging
 * to an individual: it fetches them all with GET, changes one with PATCH, and offers a shortcut
 * overload for listing an individual's import tokens. Each full method builds a relative path in a
 * StringBuilder and lets PrepareRequest adjust the request and builder before the URL is fixed. It
 * then sends through the shared _httpClient and turns the status code into either a result or an
 * ApiException. Overloads without a token take theirs from _cancellationTokenSource, and request
 * bodies are serialized with the shared _settings.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{
    public partial class TransactionsServiceClient
    {
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ImportFeature>> GetImportFeaturesAsync(
            System.Guid individualId, System.Guid importTokenId, System.Threading.CancellationToken cancellationToken)
        {
                // Builds the relative path
                // individuals/{individualId}/import-tokens/{importTokenId}/features. Each id is
                // converted with the invariant culture and then escaped, so its text lands as one
                // path segment whatever the machine's culture is. The builder is not turned into a
                // string until after PrepareRequest, so that hook can still change the path.
                var urlBuilder_ = new System.Text.StringBuilder();
                urlBuilder_.Append("individuals/");
                urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
                urlBuilder_.Append("/import-tokens/");
                urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(importTokenId, System.Globalization.CultureInfo.InvariantCulture)));
                urlBuilder_.Append("/features");

                // disposeClient_ is set to false and never reassigned, so the outer finally block
                // leaves _httpClient open for later calls on this client.
                var client_ = _httpClient;
                var disposeClient_ = false;
                try
                {
                    using (var request_ = new System.Net.Http.HttpRequestMessage())
                    {
                        // Nothing in this method sets request content, so unless PrepareRequest
                        // adds some, the request-body argument of every exception below is null.
                        request_.Method = new System.Net.Http.HttpMethod("GET");
                        // Only text/plain is listed in Accept, yet each branch below that expects
                        // a typed object passes the body to ReadObjectResponseAsync for
                        // deserialization.
                        request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                        // PrepareRequest runs after the method and Accept header are set but
                        // before RequestUri. It therefore sees the request and can still edit
                        // urlBuilder_, whose text is read only after it returns.
                        PrepareRequest(client_, request_, urlBuilder_);

                        var url_ = urlBuilder_.ToString();
                        // RelativeOrAbsolute accepts the relative path built above. HttpClient
                        // resolves a relative RequestUri against its BaseAddress, so the client
                        // setup or PrepareRequest has to provide one unless the builder was made
                        // absolute.
                        request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                        // ResponseHeadersRead makes SendAsync return as soon as the headers arrive
                        // and leaves the body to be read from the connection later. For that
                        // reason the response stays alive until the finally block below disposes
                        // it, after every branch has finished reading.
                        var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                        var disposeResponse_ = true;
                        try
                        {
                            // Collects the response headers first and then the content headers
                            // into one dictionary. A key present in both ends up with the content
                            // header's values, because the indexer assignment overwrites. This
                            // combined map is passed to ReadObjectResponseAsync and to every
                            // ApiException.
                            var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                            if (response_.Content != null && response_.Content.Headers != null)
                            {
                                foreach (var item_ in response_.Content.Headers)
                                    headers_[item_.Key] = item_.Value;
                            }

                            // The status is compared as an int, so codes outside the
                            // HttpStatusCode enum fall through to the final else. The branches are
                            // tried in the order 200, 400, 500, 401, 403. A 404, for example,
                            // matches none and throws ApiException with the message The HTTP
                            // status code of the response was not expected (404).
                            var status_ = (int)response_.StatusCode;
                            if (status_ == 200)
                            {
                                // A 200 body is read as a collection of ImportFeature.
                                // objectResponse_.Text keeps the raw body so that the null check
                                // below can still report what the server sent.
                                var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<ImportFeature>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                // A body that yields no object is treated as an error rather than
                                // returned, so a caller of this method never receives a null
                                // collection.
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                return objectResponse_.Object;
                            }
                            else
                            if (status_ == 400)
                            {
                                // Error statuses are read as ErrorModel so that the server's
                                // details travel in ApiException<ErrorModel>. If that read gives
                                // no object, the plain ApiException is thrown instead and the
                                // typed throw is never reached.
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                // The reason text Bad Request is what sets this branch apart from
                                // the 500, 401 and 403 branches, which repeat the same steps with
                                // their own labels.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            if (status_ == 500)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            if (status_ == 401)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            if (status_ == 403)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                // Unexpected statuses skip deserialization and keep the body as a
                                // raw string, or null when there is no content, so the exception
                                // still carries whatever the server sent.
                                var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                        }
                        finally
                        {
                            // disposeResponse_ is set to true and never changed, so the response
                            // and its streamed body are released on a normal return and on every
                            // throw alike.
                            if (disposeResponse_)
                                response_.Dispose();
                        }
                    }
                }
                finally
                {
                    // Runs after the using block has disposed the request. With disposeClient_
                    // false, nothing is disposed here.
                    if (disposeClient_)
                        client_.Dispose();
                }
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<ImportFeature> UpdateImportFeatureAsync(System.Guid individualId, System.Guid importTokenId, System.Guid importFeatureId, UpdateImportFeatureCommand body)
        {
            // Forwards to the overload below with the token of the shared
            // _cancellationTokenSource. Cancelling that source cancels this update together with
            // any other call started the same way.
            return UpdateImportFeatureAsync(individualId, importTokenId, importFeatureId, body, _cancellationTokenSource!.Token);
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<ImportFeature> UpdateImportFeatureAsync(
            System.Guid individualId, System.Guid importTokenId, System.Guid importFeatureId, UpdateImportFeatureCommand body, System.Threading.CancellationToken cancellationToken)
        {
                // Same path as the features listing, with the feature id appended as one more
                // escaped segment:
                // individuals/{individualId}/import-tokens/{importTokenId}/features/{importFeatureId}.
                var urlBuilder_ = new System.Text.StringBuilder();
                urlBuilder_.Append("individuals/");
                urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
                urlBuilder_.Append("/import-tokens/");
                urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(importTokenId, System.Globalization.CultureInfo.InvariantCulture)));
                urlBuilder_.Append("/features/");
                urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(importFeatureId, System.Globalization.CultureInfo.InvariantCulture)));

                var client_ = _httpClient;
                var disposeClient_ = false;
                try
                {
                    using (var request_ = new System.Net.Http.HttpRequestMessage())
                    {
                        // body is serialized with the shared _settings before PrepareRequest runs,
                        // so the hook sees finished JSON content. A null body becomes the JSON
                        // text null rather than an empty request.
                        var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                        var content_ = new System.Net.Http.StringContent(json_);
                        // Replaces StringContent's default text/plain content type with
                        // application/json. The parsed value carries no charset parameter.
                        content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                        // The content is attached before PrepareRequest, so the hook can inspect
                        // or replace it along with the headers.
                        request_.Content = content_;
                        request_.Method = new System.Net.Http.HttpMethod("PATCH");
                        request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                        PrepareRequest(client_, request_, urlBuilder_);

                        var url_ = urlBuilder_.ToString();
                        request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                        // As in the listing, the body is streamed after the headers arrive, and
                        // the response is disposed in the finally block once every branch is done
                        // with it.
                        var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                        var disposeResponse_ = true;
                        try
                        {
                            // Response and content headers are merged the same way as in the
                            // listing, with content headers winning on a shared key.
                            var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                            if (response_.Content != null && response_.Content.Headers != null)
                            {
                                foreach (var item_ in response_.Content.Headers)
                                    headers_[item_.Key] = item_.Value;
                            }

                            var status_ = (int)response_.StatusCode;
                            if (status_ == 200)
                            {
                                // A 200 body is read as a single ImportFeature. As in the listing,
                                // a missing object turns into ApiException instead of a null
                                // return.
                                var objectResponse_ = await ReadObjectResponseAsync<ImportFeature>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                return objectResponse_.Object;
                            }
                            else
                            if (status_ == 400)
                            {
                                // The 400, 500, 401 and 403 branches mirror the listing method.
                                // Because the request content here is StringContent, each
                                // exception also rereads it and carries the JSON that was sent.
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            if (status_ == 500)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            if (status_ == 401)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            if (status_ == 403)
                            {
                                var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                if (objectResponse_.Object == null)
                                {
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }

                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, default, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            else
                            {
                                // Any other code, such as 409, throws with the raw body text and a
                                // message ending in (409), again with the sent JSON attached.
                                var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                        }
                        finally
                        {
                            // Runs on both the return path and every throw above, so no branch
                            // leaves the streamed response open.
                            if (disposeResponse_)
                                response_.Dispose();
                        }
                    }
                }
                finally
                {
                    // disposeClient_ stays false, so the shared _httpClient survives this call.
                    if (disposeClient_)
                        client_.Dispose();
                }
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ImportToken>> GetImportTokensAsync(System.Guid individualId, System.Guid? platformAccountId, System.Collections.Generic.IEnumerable<ImportState> tokenStates)
        {
            // Forwards to the overload that takes a CancellationToken and supplies the token of
            // the shared _cancellationTokenSource. platformAccountId may be null, and tokenStates
            // is handed over as given.
            return GetImportTokensAsync(individualId, platformAccountId, tokenStates, _cancellationTokenSource!.Token);
        }
    }
}
