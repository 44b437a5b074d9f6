/*
 * Calls the user service's HTTP API for one user's state. GET on users/{userId}/state reads the
 * state, and PATCH on the same path with a JSON body updates it. Both methods build a relative
 * URL, let PrepareRequest adjust it, and send through the instance's shared _httpClient. They then
 * branch on the status code: a 200 response yields a deserialized UserState, while 400, 401, 403
 * and 500 responses are parsed as ErrorModel and thrown as ApiException<ErrorModel>, and any other
 * code throws ApiException with the raw body. The overloads without a token use the instance-wide
 * _cancellationTokenSource, and the PATCH body is serialized with _settings.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using Newtonsoft.Json;
using System.Linq;
using System.Text;

namespace DorvoVan.UI.API.Clients.UserService;

public partial class UserServiceClient : System.IDisposable
{
    /// <summary>
    /// Returns the user's state only on a 200 response whose body deserializes to a non-null
    /// UserState. Every other outcome ends in an exception. The given token is passed to both
    /// SendAsync and the body read, so cancelling it stops either step.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "CA1068:CancellationToken parameters must come last", Justification = "<Pending>")]
    public virtual async System.Threading.Tasks.Task<UserState> GetUserStateAsync(string userId, System.Threading.CancellationToken cancellationToken)
    {
        // Only null is rejected here, so any other string, including one with reserved characters,
        // goes on to the escaping step below.
        if (userId == null)
            throw new System.ArgumentNullException("userId");
    
        var urlBuilder_ = new System.Text.StringBuilder();
        // The placeholder is swapped for the escaped id, so an id of "a b" gives
        // "users/a%20b/state". A "/" inside the id becomes "%2F", so the id can never add extra
        // path segments.
        urlBuilder_.Append("users/{userId}/state"); urlBuilder_.Replace("{userId}", System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));

        // The client belongs to this instance and is reused across calls, so disposeClient_ stays
        // false and the outer finally leaves it open.
        var client_ = _httpClient;
        var disposeClient_ = false;
        try
        {
            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                request_.Method = new System.Net.Http.HttpMethod("GET");
                // The Accept header asks for text/plain even though the 200 body is parsed as an
                // object by ReadObjectResponseAsync.
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                // PrepareRequest receives the builder before it is turned into a string, so any
                // change it makes to the URL ends up in RequestUri. Moving the ToString call above
                // this line would lose those changes.
                PrepareRequest(client_, request_, urlBuilder_);

                var url_ = urlBuilder_.ToString();
                // The URI is usually relative, such as "users/42/state", and HttpClient resolves
                // it against the client's BaseAddress when sending.
                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                // ResponseHeadersRead makes SendAsync return once the headers arrive, leaving the
                // body on the connection. That is why the response must stay undisposed until the
                // body has been read in one of the branches below.
                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                var disposeResponse_ = true;
                try
                {
                    // Response headers and content headers are merged into one dictionary for the
                    // exceptions and the reader. Where a key occurs in both, the content header
                    // value replaces the response header value.
                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    var status_ = (int)response_.StatusCode;
                    // Each status is matched exactly, so the order of the branches below does not
                    // change which one runs.
                    if (status_ == 200)
                    {
                        // The reader's result carries the parsed Object and the raw Text. A 200
                        // response whose body parses to null is treated as a failure rather than
                        // returned.
                        var objectResponse_ = await ReadObjectResponseAsync<UserState>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            // The request body is attached to the exception only when it is
                            // StringContent. For this GET there is no content, so that argument is
                            // null.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        return objectResponse_.Object;
                    }
                    else
                    if (status_ == 400)
                    {
                        // A 400 body is parsed as ErrorModel and thrown as
                        // ApiException<ErrorModel>, which keeps the model for the caller. If the
                        // body yields no model, a plain ApiException with the raw text is thrown
                        // instead.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 500)
                    {
                        // A 500 response follows the same pattern as 400, differing only in the
                        // "Server Error" message.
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
                        // A 401 response follows the same pattern, with the "Unauthorized"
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
                        // A 403 response follows the same pattern, with the "Forbidden" message.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    {
                        // Any other status, such as 404 or 204, is not parsed at all; the body is
                        // read as plain text, or null when there is no content.
                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);

                        // The code is placed in the message, so a 404 produces "The HTTP status
                        // code of the response was not expected (404)." along with the raw body
                        // and headers.
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                }
                finally
                {
                    // This flag is never cleared in this method, so the response is disposed on
                    // every path, including after the successful return.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }
        finally
        {
            // The flag is false here, so the shared client survives the call.
            if (disposeClient_)
                client_.Dispose();
        }
    }

    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
    public virtual System.Threading.Tasks.Task<UserState> UpdateUserStateAsync(string userId, UpdateUserStateCommand body)
    {
        // Passes the instance-wide token, so cancelling _cancellationTokenSource cancels every
        // call made through these overloads at once.
        return UpdateUserStateAsync(userId, body, _cancellationTokenSource.Token);
    }
    
    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "CA1068:CancellationToken parameters must come last", Justification = "<Pending>")]
    public virtual async System.Threading.Tasks.Task<UserState> UpdateUserStateAsync(string userId, UpdateUserStateCommand body, System.Threading.CancellationToken cancellationToken)
    {
        // Sends the command as a PATCH to the same path used by GetUserStateAsync, and expects the
        // updated UserState back on 200. Only userId is checked for null; body is not checked
        // here.
        if (userId == null)
            throw new System.ArgumentNullException("userId");
    
        var urlBuilder_ = new System.Text.StringBuilder();
        // The path is built exactly as in GetUserStateAsync, with the id escaped before
        // substitution.
        urlBuilder_.Append("users/{userId}/state"); urlBuilder_.Replace("{userId}", System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));

        var client_ = _httpClient;
        var disposeClient_ = false;
        try
        {
            using (var request_ = new System.Net.Http.HttpRequestMessage())
            {
                // The command is serialized with the shared serializer settings. A null body still
                // goes through and is sent as the JSON literal null.
                var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                // StringContent starts with a text/plain content type, so it is replaced here with
                // application/json. The server therefore reads the body as JSON.
                content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                request_.Content = content_;
                // The method is set after the content is attached, and PrepareRequest below still
                // sees both, so it can inspect or change the body as well as the headers.
                request_.Method = new System.Net.Http.HttpMethod("PATCH");
                request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                // As in the GET, any change PrepareRequest makes to the builder must happen before
                // the URL string is taken on the next lines.
                PrepareRequest(client_, request_, urlBuilder_);

                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                // The response body is left unread until a branch consumes it, so disposal waits
                // for the finally block below.
                var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                var disposeResponse_ = true;
                try
                {
                    // The merged header dictionary is passed into every exception thrown below, so
                    // callers can inspect server headers on failure.
                    var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                    if (response_.Content != null && response_.Content.Headers != null)
                    {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    var status_ = (int)response_.StatusCode;
                    if (status_ == 200)
                    {
                        // A 200 reply is expected to carry the updated state; an empty or null
                        // body throws instead of returning null.
                        var objectResponse_ = await ReadObjectResponseAsync<UserState>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            // The request content here is StringContent, so the serialized command
                            // is read back and included in the exception for diagnosis.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        return objectResponse_.Object;
                    }
                    else
                    if (status_ == 400)
                    {
                        // A 400 error is parsed as ErrorModel and thrown with the "Bad Request"
                        // message, as in the GET branch.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    if (status_ == 500)
                    {
                        // A 500 response is thrown as ApiException<ErrorModel> with "Server Error"
                        // when its body parses.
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
                        // A 401 response is thrown with "Unauthorized", along with the sent JSON
                        // and the parsed model.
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
                        // A 403 response is thrown with "Forbidden", along with the sent JSON and
                        // the parsed model.
                        var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null)
                        {
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                    else
                    {
                        // For an unlisted status the body is read as text, so even a non-JSON
                        // error page reaches the caller in the exception.
                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);

                        // The resulting exception carries both the raw reply and the JSON that was
                        // sent.
                        throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                    }
                }
                finally
                {
                    // The response is disposed on every path, because disposeResponse_ is never
                    // set to false.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }
        finally
        {
            // The shared client is never disposed here, since disposeClient_ stays false.
            if (disposeClient_)
                client_.Dispose();
        }
    }

    /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
    public virtual System.Threading.Tasks.Task SetPlatformPurposeAsync(string userId, SetPlatformPurposeCommand body)
    {
        // Forwards to the token-taking overload with the instance-wide token, so this call is
        // cancelled together with every other overload that uses _cancellationTokenSource.
        return SetPlatformPurposeAsync(userId, body, _cancellationTokenSource.Token);
    }
}
