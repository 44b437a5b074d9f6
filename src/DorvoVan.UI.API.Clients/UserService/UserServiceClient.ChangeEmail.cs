/*
 * Sends user-account requests through a shared client. One call disables a user with a POST to
 * users/{id}/disable, another changes a user's email with a PATCH of a JSON command to
 * users/{id}/email, and a short overload looks a user up by email. The two full methods each build
 * a relative URL, hand the request to PrepareRequest, send it through the instance's _httpClient
 * and then inspect the status code. In both, only status 200 returns normally; 400, 401, 403 and
 * 500 are read as an ErrorModel and raised as ApiException<ErrorModel>, and every other status
 * raises a plain ApiException with the raw body. Overloads without a token use the token of the
 * instance-wide _cancellationTokenSource.
 */
using System.Net.Http;

namespace DorvoVan.UI.API.Clients.UserService {
    public partial class UserServiceClient : System.IDisposable 
    {
            /// <summary>
            /// Disable a user
            /// </summary>
            /// <param name="userId">The unique identifier of the user to disable</param>
            /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
            public virtual async System.Threading.Tasks.Task DisableUserAsync(string userId, System.Threading.CancellationToken cancellationToken)
            {
                // Only null is rejected, and before any request object exists; an empty string
                // passes this check and yields the path users//disable.
                if (userId == null)
                    throw new System.ArgumentNullException("userId");

                // The path is relative, with no leading slash, and is resolved against the
                // client's BaseAddress when SendAsync runs. EscapeDataString percent-encodes the
                // id so reserved characters stay inside one segment; an id of "a/b c" gives
                // users/a%2Fb%20c/disable.
                var urlBuilder_ = new System.Text.StringBuilder();
                urlBuilder_.Append("users/");
                urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
                urlBuilder_.Append("/disable");

                    // The flag stays false, so the finally block at the end leaves _httpClient
                    // open for later calls on this instance; only the request and the response are
                    // disposed here.
                    var client_ = _httpClient;
                    var disposeClient_ = false;
                    try
                    {
                        using (var request_ = new System.Net.Http.HttpRequestMessage())
                        {
                            // The POST carries an empty UTF-8 body labelled application/json; that
                            // empty string is what the error paths below record as the request
                            // body.
                            request_.Content = new System.Net.Http.StringContent(string.Empty, System.Text.Encoding.UTF8, "application/json");
                            request_.Method = new System.Net.Http.HttpMethod("POST");

                            // PrepareRequest receives the builder before it is turned into a
                            // string, so any change it makes to the builder reaches the request
                            // URI; computing url_ first would drop such changes.
                            PrepareRequest(client_, request_, urlBuilder_);

                            var url_ = urlBuilder_.ToString();
                            request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                            // ResponseHeadersRead makes SendAsync return as soon as headers
                            // arrive, leaving the body unread on the connection; that is why the
                            // response is disposed in the finally below on every path, including
                            // each throw.
                            var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                            var disposeResponse_ = true;
                            try
                            {
                                // Response headers and content headers are merged into one
                                // dictionary for the exceptions; a content header whose key
                                // matches a response header overwrites that entry.
                                var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                                if (response_.Content?.Headers != null)
                                {
                                    foreach (var item_ in response_.Content.Headers)
                                        headers_[item_.Key] = item_.Value;
                                }

                                // Only exactly 200 counts as success; a 204 or 201 falls to the
                                // final else, so a 204 throws with the message "The HTTP status
                                // code of the response was not expected (204)."
                                var status_ = (int)response_.StatusCode;
                                if (status_ == 200)
                                {
                                    return;
                                }
                                else
                                if (status_ == 400)
                                {
                                    // The error body is deserialized as ErrorModel; if that yields
                                    // no object, a plain ApiException holding the raw text is
                                    // thrown instead of the typed one, so a caller catching only
                                    // ApiException<ErrorModel> does not see that case.
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        // The last argument re-reads the request content as a
                                        // string when it is a StringContent, so the exception
                                        // records what was sent; for this method that is the empty
                                        // body.
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    // The typed exception carries both the raw response text and
                                    // the parsed ErrorModel, with "Bad Request" as its message.
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                if (status_ == 500)
                                {
                                    // Server errors follow the same two-step handling as 400,
                                    // differing only in the message "Server Error".
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                if (status_ == 401)
                                {
                                    // A 401 is handled like 400, with the message "Unauthorized"
                                    // on the typed exception.
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                if (status_ == 403)
                                {
                                    // A 403 is handled like 400, with the message "Forbidden" on
                                    // the typed exception.
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    // Unlisted statuses skip deserialization: the body is read as
                                    // plain text, or left null when the response has no content,
                                    // and passed into the exception unparsed.
                                    var responseText_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                            }
                            finally
                            {
                                // disposeResponse_ is set to true and never changed in this
                                // method, so the response is released once the status has been
                                // handled, whether the method returns or throws.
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

            /// <param name="body">
            /// The command to request email change for a user.<br/>
            /// **UserId**: ID of the user whose email should be changed.<br/>
            /// **NewEmail**: The new email address for the user.
            /// </param>
            /// <returns>Success</returns>
            /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
            public virtual System.Threading.Tasks.Task RequestChangeEmailAsync(string userId, RequestChangeEmailCommand body)
            {
                // The token comes from the instance-wide _cancellationTokenSource, so cancelling
                // that source cancels every pending call started through such overloads, not just
                // this one.
                return RequestChangeEmailAsync(userId, body, _cancellationTokenSource.Token);
            }

            /// <param name="body">
            /// The command to request email change for a user.<br/>
            /// **UserId**: ID of the user whose email should be changed.<br/>
            /// **NewEmail**: The new email address for the user.
            /// </param>
            /// <returns>Success</returns>
            /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
            public virtual async System.Threading.Tasks.Task RequestChangeEmailAsync(string userId, RequestChangeEmailCommand body, System.Threading.CancellationToken cancellationToken)
            {
                // Only userId is checked; a null body is not rejected here and is serialized below
                // as the JSON literal null.
                if (userId == null)
                    throw new System.ArgumentNullException("userId");

                var urlBuilder_ = new System.Text.StringBuilder();
                urlBuilder_.Append("users/");
                // The id is escaped exactly as in DisableUserAsync; an id of "a b" gives
                // users/a%20b/email.
                urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
                urlBuilder_.Append("/email");

                    var client_ = _httpClient;
                    var disposeClient_ = false;
                    try
                    {
                        using (var request_ = new System.Net.Http.HttpRequestMessage())
                        {
                            // The command is serialized with the serializer settings held in
                            // _settings, so property naming and null handling follow those
                            // settings rather than the Newtonsoft defaults.
                            var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                            var content_ = new System.Net.Http.StringContent(json_);
                            // StringContent built from a string alone defaults to text/plain with
                            // a UTF-8 charset; replacing the content type marks the body as JSON,
                            // without a charset parameter.
                            content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                            request_.Content = content_;
                            // Unlike DisableUserAsync, the change travels as a PATCH whose body is
                            // the serialized command, so the error paths below record that JSON
                            // rather than an empty body.
                            request_.Method = new System.Net.Http.HttpMethod("PATCH");

                            PrepareRequest(client_, request_, urlBuilder_);

                            var url_ = urlBuilder_.ToString();
                            request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                            var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                            var disposeResponse_ = true;
                            try
                            {
                                var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                                if (response_.Content?.Headers != null)
                                {
                                    foreach (var item_ in response_.Content.Headers)
                                        headers_[item_.Key] = item_.Value;
                                }

                                // As in DisableUserAsync, only 200 returns; the body of a 200 is
                                // never read, so nothing about the updated user comes back to the
                                // caller.
                                var status_ = (int)response_.StatusCode;
                                if (status_ == 200)
                                {
                                    return;
                                }
                                else
                                if (status_ == 400)
                                {
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        // The request text re-read here is json_, so the exception
                                        // shows exactly the command that was sent alongside the
                                        // raw reply.
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                if (status_ == 500)
                                {
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                if (status_ == 401)
                                {
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                if (status_ == 403)
                                {
                                    var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                                    if (objectResponse_.Object == null)
                                    {
                                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                    }
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                                else
                                {
                                    // An unlisted status such as 404 or 409 ends here with the raw
                                    // reply text and no ErrorModel.
                                    var responseText_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                                }
                            }
                            finally
                            {
                                // Releasing the response here also frees the connection that
                                // ResponseHeadersRead left holding the unread body.
                                if (disposeResponse_)
                                    response_.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        // The client is not disposed because disposeClient_ was never set;
                        // _httpClient stays usable for the next request.
                        if (disposeClient_)
                            client_.Dispose();
                    }
            }

            /// <param name="email">
            /// The email address of the user to search for.
            /// </param>
            /// <returns>User found</returns>
            /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
            public virtual System.Threading.Tasks.Task<ApplicationUserDto> GetUserByEmailAsync(string email)
            {
                // No check is made here; email and the instance token go straight to the overload
                // that takes a token.
                return GetUserByEmailAsync(email, _cancellationTokenSource.Token);
            }
    }

}
