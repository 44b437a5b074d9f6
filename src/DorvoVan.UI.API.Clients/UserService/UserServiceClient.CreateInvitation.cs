
/*
 * Sends GET requests to a user-service HTTP API and turns each reply into a typed result or an
 * exception. The request methods build a relative URL in a StringBuilder from escaped path and
 * query values, let PrepareRequest see the client, request and builder before the URL string is
 * taken, and send through the instance's shared _httpClient. Reply headers are merged into one
 * dictionary, the status code picks a branch, ReadObjectResponseAsync reads the body as either the
 * expected result or an ErrorModel, and every outcome other than a usable 200 ends in an
 * ApiException. The short overloads forward to the full ones with the token from
 * _cancellationTokenSource.
 */
namespace DorvoVan.UI.API.Clients.UserService {
    /// <summary>
    /// User Service API
    /// </summary>
    public partial class UserServiceClient : System.IDisposable {
        /// <summary>
        /// Gets all experiments for a given individual.
        /// </summary>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ExperimentEntry>> GetExperimentsAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken) {
            var builder_ = new System.Text.StringBuilder();
            builder_.Append("individuals/");
            // The Guid is converted with the invariant culture and then percent-encoded, so any
            // reserved character in the converted text lands inside this one path segment instead
            // of acting as a path or query separator.
            builder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            builder_.Append("/experiments");

            // The client is the shared instance field and disposeClient_ is never set to true
            // here, so the outer finally leaves it open for later calls; only the request and
            // response belong to this method.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try {
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before builder_.ToString(), so any change it makes to
                    // the builder ends up in the final URL, and headers it adds to request_ go out
                    // with the call.
                    PrepareRequest(client_, request_, builder_);

                    var url_ = builder_.ToString();
                    // RelativeOrAbsolute lets a relative path through so that HttpClient can
                    // combine it with its BaseAddress at send time.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // With ResponseHeadersRead the call returns once headers arrive and the body
                    // is still unread, which is why the response must stay undisposed until a
                    // branch below has read its content.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try {
                        // Response headers go in first and content headers are copied after them,
                        // so a content header with the same key overwrites the earlier value; the
                        // merged dictionary is attached to every exception thrown below.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as a plain integer, so each code is matched
                        // exactly; for example, a 204 reply matches none of the listed codes and
                        // falls through to the final branch.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200) {
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<ExperimentEntry>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 reply whose body reads as null is not returned; it is turned
                            // into a plain ApiException carrying the raw body text from
                            // objectResponse_.Text.
                            if (objectResponse_.Object == null) {
                                // This GET request never gets content, so the StringContent test
                                // is false and the last argument is null in every exception thrown
                                // from this method.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        } else
                        if (status_ == 400) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // If the error body cannot be read as an ErrorModel, a plain
                            // ApiException is thrown instead of ApiException<ErrorModel>, so a
                            // caller catching only the typed exception will not see this case.
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel as well as the raw
                            // text and headers, so callers can inspect the server's error details.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        if (status_ == 500) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        if (status_ == 401) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        if (status_ == 403) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        {
                            // No model is expected for other codes, so the body is read as a raw
                            // string only when content exists; for example, a 404 yields the
                            // message "The HTTP status code of the response was not expected
                            // (404)." with that body text attached.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally {
                        // disposeResponse_ stays true on every path, so the response and its
                        // stream are released whether the method returns a result or throws.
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

        /// <summary>
        /// Gets all invitations for a given user with optional status filtering.
        /// </summary>
        /// <param name="status">Optional status filter for invitations.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Invitation>> GetInvitationsAllAsync(string userId, string status) {
            // Calls made through this overload use the instance-wide token, so cancelling
            // _cancellationTokenSource cancels every call started this way, not just this one.
            return GetInvitationsAllAsync(userId, status, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Gets all invitations for a given user with optional status filtering.
        /// </summary>
        /// <param name="status">Optional status filter for invitations.</param>
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Invitation>> GetInvitationsAllAsync(string userId, string status, System.Threading.CancellationToken cancellationToken) {
            // A null userId is rejected before any URL is built or request sent; status may be
            // null because it only controls whether the query parameter is added.
            if (userId == null)
                throw new System.ArgumentNullException("userId");

            var builder_ = new System.Text.StringBuilder();
            builder_.Append("users/");
            builder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            builder_.Append("/invitations");
            // The '?' is always appended and each present parameter adds a trailing '&', so the
            // single Length-- below always removes exactly one surplus character.
            builder_.Append('?');
            if (status != null) {
                // Name and value are escaped separately, so characters in the value cannot split
                // the pair; for example, a status of "a b" becomes status=a%20b& before trimming.
                builder_.Append(System.Uri.EscapeDataString("status")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(status, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Trace: with status null the builder holds users/{id}/invitations? and the '?' is
            // removed; with status "open" it holds ...?status=open& and the '&' is removed, giving
            // ...?status=open.
            builder_.Length--;

            var client_ = _httpClient;
            var disposeClient_ = false;
            try {
                using (var request_ = new System.Net.Http.HttpRequestMessage()) {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // The builder already contains the query string at this point, so
                    // PrepareRequest sees and can change both the path and the query.
                    PrepareRequest(client_, request_, builder_);

                    var url_ = builder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try {
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null) {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200) {
                            // The 200 body is read as a collection of Invitation; only a null
                            // result is rejected, and whatever collection ReadObjectResponseAsync
                            // produces is returned to the caller.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<Invitation>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        } else
                        if (status_ == 400) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The 400, 500, 401 and 403 branches differ only in the message text,
                            // so a caller can tell them apart through the exception's status code
                            // as well as its message.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        if (status_ == 500) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        if (status_ == 401) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        if (status_ == 403) {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null) {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        } else
                        {
                            // Any status not handled above, including other 2xx codes, ends here
                            // with the raw body, so a successful but unlisted reply is still
                            // reported as an error.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally {
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally {
                // As in the other method, the flag is false, so the shared client is not disposed
                // and stays usable for the next call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Creates a new invitation for a user.
        /// </summary>
        /// <param name="body">The invitation data.</param>
        /// <returns>Created</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Invitation> CreateInvitationAsync(string userId, CreateInvitationCommand body) {
            // This overload adds no checks of its own; it forwards userId and body together with
            // the instance-wide token, so cancelling _cancellationTokenSource also cancels
            // invitations created through it.
            return CreateInvitationAsync(userId, body, _cancellationTokenSource.Token);
        }
    }
}
