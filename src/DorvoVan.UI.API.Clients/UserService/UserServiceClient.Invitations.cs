/*
 * Wraps two user-service HTTP endpoints for invitations. One creates an invitation by POSTing a
 * JSON body to users/{userId}/invitations, and the other reads one invitation with a GET to
 * users/{userId}/invitations/{invitationId}, optionally adding a token query parameter. Both
 * methods follow the same path. They build a relative URL, let PrepareRequest adjust the request,
 * send it on the shared _httpClient and merge the response headers. They then pick a branch by
 * status code, so the one success code returns a deserialized Invitation and each other code
 * throws an ApiException. Body parsing is handed to ReadObjectResponseAsync, and the serializer
 * settings come from _settings.
 */
namespace DorvoVan.UI.API.Clients.UserService {
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591: Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073: The result of the expression is always 'false' since a value of type 'T' is never equal to 'null' of type 'T?'"
#pragma warning disable 3016 // Disable "CS3016: Arrays as attribute arguments is not CLS-compliant"
#pragma warning disable 8603 // Disable "CS8603: Possible null reference return"
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

    public partial class UserServiceClient : System.IDisposable
    {
        /// <summary>Create UserInvitation.</summary>
        /// <returns>Created</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Invitation> CreateInvitationAsync(string userId, CreateInvitationCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // Only userId is checked for null. A null body is not rejected and is serialized by
            // Json.NET as the literal JSON null.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
    
            // The path is relative. For userId "u/1" it becomes users/u%2F1/invitations, because
            // EscapeDataString also escapes slashes, so an id cannot add extra path segments.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/invitations");
    
            // The client belongs to this instance and is shared by every call. disposeClient_
            // stays false, so the finally block below never disposes it.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // Disposing the request message at the end of this block also disposes the
                // StringContent attached to it.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The body is serialized eagerly with the shared settings from
                    // _settings.Value, so a serialization failure throws before any network
                    // traffic.
                    var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    // This replaces the content type that StringContent sets by default, so the
                    // server sees the body as JSON.
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    // text/plain is the only Accept value sent. How the body is actually parsed is
                    // left to ReadObjectResponseAsync.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    // PrepareRequest gets the StringBuilder before ToString is called, so any
                    // change it makes to the URL builder is included in the final URI.
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets a relative path such as users/u1/invitations be
                    // resolved against the HttpClient's BaseAddress.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
    
                    // With ResponseHeadersRead, SendAsync completes once the headers arrive and
                    // the body is still unread. The response therefore has to stay undisposed
                    // until ReadObjectResponseAsync has consumed it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers are gathered first and content headers are merged in
                        // afterwards. Because the indexer is used, a content header with the same
                        // key replaces the earlier entry instead of throwing.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
    
                        // The status is compared as a plain integer, so codes without a named
                        // HttpStatusCode member still reach the final branch.
                        var status_ = (int)response_.StatusCode;
                        // Only 201 counts as success here. A 200 from the server falls through to
                        // the last branch and throws an ApiException.
                        if (status_ == 201)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<Invitation>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 201 whose body deserializes to null, for example an empty body or
                            // the literal null, is treated as an error rather than returned.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Each of the 400, 500, 401 and 403 branches follows the same steps.
                            // It reads the body as an ErrorModel, throws a plain ApiException if
                            // that model is null, and otherwise throws the typed exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel alongside the raw
                            // response text and headers. Because request_.Content is a
                            // StringContent in this method, the serialized request JSON is
                            // attached as well.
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
                            // For any status not handled above, such as 404, the body is read as
                            // raw text when there is content, and no deserialization is attempted.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // For a 404 the message reads "The HTTP status code of the response
                            // was not expected (404)."
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared, so the response is always disposed
                        // here, whether a value is returned or an exception is thrown.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // This branch never runs with the shared client, because disposeClient_ is set to
                // false above and never changed.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>Get UserInvitation.</summary>
        /// <returns>Ok</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Invitation> GetInvitationsAsync(string userId, System.Guid invitationId, string token)
        {
            // Overload without a token. It passes _cancellationTokenSource.Token, so cancellation
            // then follows that instance-level source rather than the caller.
            return GetInvitationsAsync(userId, invitationId, token, _cancellationTokenSource.Token);
        }

        /// <summary>Get UserInvitation.</summary>
        /// <returns>Ok</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<Invitation> GetInvitationsAsync(string userId, System.Guid invitationId, string token, System.Threading.CancellationToken cancellationToken)
        {
            // invitationId is a Guid and cannot be null, and token may be null, so userId is the
            // only required reference argument.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
    
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("users/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/invitations/");
            // The Guid is formatted through ConvertToString with the invariant culture and then
            // escaped, so the same id always yields the same path segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(invitationId, System.Globalization.CultureInfo.InvariantCulture)));
            // The '?' is always appended here. If token is added below, it ends in '&'.
            urlBuilder_.Append('?');
            if (token != null)
            {
                // Both the parameter name and the value are escaped. Token "a b" becomes
                // token=a%20b&.
                urlBuilder_.Append(System.Uri.EscapeDataString("token")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(token, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Removing the last character trims the trailing '&' when token was added, or the bare
            // '?' when token is null. So the URL is either users/u1/invitations/{guid}?token=a%20b
            // or users/u1/invitations/{guid} with no query string.
            urlBuilder_.Length--;
    
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The GET request carries no content, so every exception thrown below passes
                    // null as the request body text.
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    PrepareRequest(client_, request_, urlBuilder_);
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
    
                    // The body is read later by ReadObjectResponseAsync, so the response stays
                    // open until the finally block below.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Headers are merged the same way as in the create call, with content
                        // headers overwriting response headers of the same name.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
    
                        var status_ = (int)response_.StatusCode;
                        // Only 200 is accepted for this read. Any other 2xx code reaches the final
                        // branch and throws.
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<Invitation>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body deserializes to null is reported as an ApiException
                            // instead of returning null to the caller.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The 400, 500, 401 and 403 branches mirror the create call. Each
                            // reads an ErrorModel and throws ApiException<ErrorModel> with the
                            // status text.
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
                            // Unlisted statuses keep the raw body text, or null when the response
                            // has no content, and the status code is embedded in the message.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed after its body has been read or the exception
                        // has been built.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared _httpClient is left open for later calls because disposeClient_ is
                // false.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    }

#pragma warning restore  1591
#pragma warning restore  1573
#pragma warning restore  472
#pragma warning restore  114
#pragma warning restore  108
#pragma warning restore 3016
#pragma warning restore 8603
}
