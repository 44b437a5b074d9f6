/*
 * Wraps three shared-symbol-setting operations of the transactions service as HTTP calls: create
 * (POST), edit (PATCH) and delete. The create and edit methods follow the same path: serialize the
 * command to JSON, build a relative path from the escaped ids, let PrepareRequest adjust the
 * request and URL, send, gather response and content headers into one dictionary, then turn the
 * status code into a return value or an ApiException. They share the _httpClient, the _settings
 * serializer options and the _cancellationTokenSource field with the rest of the partial class.
 * The overloads without a token forward to the token-taking ones.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

#nullable enable

namespace DorvoVan.UI.API.Clients.TransactionsService
{

    /// <summary>
    /// A client for the transactions service.
    /// </summary>
    public partial class TransactionsServiceClient
    {
        /// <summary>
        /// Creates a shared symbol setting.
        /// </summary>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<SharedSymbolSetting> CreateSharedSymbolAsync(System.Guid individualId, CreateSharedSymbolSettingsCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // The client comes from the shared field, so the disposeClient_ flag stays false and
            // the outer finally never disposes it; other calls keep using the same instance.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The body is serialized with the class-wide settings, so any naming or
                    // null-handling rules in _settings.Value decide the JSON the server receives.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    // Only the create call asks for text/plain; the edit call sets no Accept
                    // header at all.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    var urlBuilder_ = new System.Text.StringBuilder();
                    // For an individualId of 3f2504e0-4f89-11d3-9a0c-0305e82c3301 this yields
                    // "individuals/3f2504e0-4f89-11d3-9a0c-0305e82c3301/shared-symbols". The id is
                    // formatted with the invariant culture and escaped, so no character in it can
                    // break the path.
                    urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/shared-symbols");
                    
                    // PrepareRequest runs before the builder is turned into a string, so it can
                    // still change the URL as well as the request itself.
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts both forms; a relative path is resolved by
                    // HttpClient against its BaseAddress when the request is sent.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead makes SendAsync return once the headers arrive, leaving
                    // the body on the wire; the body is read later in each status branch, so the
                    // response must not be disposed before then.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Always true here, so the finally below disposes the response on every path,
                    // including the throwing ones.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers come in separate collections;
                        // merging them gives exception handlers and ReadObjectResponseAsync one
                        // view. A content header with the same key as a response header overwrites
                        // it.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                    
                        // Casting to int lets the branches compare against plain numbers and keeps
                        // any code the HttpStatusCode enum does not name.
                        var status_ = (int)response_.StatusCode;
                        // Only 201 counts as success for the create call; a 200 or 204 falls
                        // through to the final else and throws.
                        if (status_ == 201)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<SharedSymbolSetting>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            // A 201 whose body deserializes to null, for example the literal JSON
                            // null, is treated as an error rather than returned, so callers never
                            // receive a null SharedSymbolSetting.
                            if (objectResponse_.Object == null)
                            {
                                // The request body is read back from the StringContent so the
                                // exception carries the JSON that was sent, alongside the raw
                                // response text and headers.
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
                                // If the error body cannot be read as an ErrorModel object, the
                                // non-generic ApiException is thrown instead, carrying the text
                                // but no ErrorModel.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel, so callers can
                            // read the server's error details without parsing the text again.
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
                            // Any other status ends here. The body is read as text only if content
                            // exists, so responseData_ may be null in the exception.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // For a 404 the message reads "The HTTP status code of the response
                            // was not expected (404).", with the code also passed as the status
                            // argument.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Runs after the branch has finished reading the body, whether it returned
                        // or threw, so the connection is released in every case.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // Never true in this method, so the shared client outlives the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task EditSharedSymbolsAsync(System.Guid individualId, int sharedSymbolSettingsId, UpdateSharedSymbolSettingsCommand body)
        {
            // Uses the token of the class-wide _cancellationTokenSource, so cancelling that source
            // cancels this call together with every other call that took its token.
            return EditSharedSymbolsAsync(individualId, sharedSymbolSettingsId, body, _cancellationTokenSource.Token); 
        }
    
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task EditSharedSymbolsAsync(System.Guid individualId, int sharedSymbolSettingsId, UpdateSharedSymbolSettingsCommand body, System.Threading.CancellationToken cancellationToken)
        {
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    // PATCH sends only the fields in the update command; whether absent fields are
                    // left alone is up to the server.
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");
                    
                    var urlBuilder_ = new System.Text.StringBuilder();
                    // With sharedSymbolSettingsId 42 the path becomes
                    // "individuals/{individualId}/shared-symbols/42"; the int goes through
                    // ConvertToString with the invariant culture like the Guid, so no
                    // culture-specific digit grouping can enter the URL.
                    urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture))).Append("/shared-symbols/").Append(System.Uri.EscapeDataString(ConvertToString(sharedSymbolSettingsId, System.Globalization.CultureInfo.InvariantCulture)));
                    
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // As in the create call, the body stays unread until a branch needs it, which
                    // the edit call only does on error codes.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Built before the status check even though the success branch never uses
                        // it, because each error branch passes it into the exception.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                    
                        var status_ = (int)response_.StatusCode;
                        // Only 200 counts as success for an edit; a 204 No Content reply would
                        // reach the final else and throw with status 204.
                        if (status_ == 200)
                        {
                            // Returning without reading the body is allowed; the finally still
                            // disposes the response and any unread content.
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false); 
                            if (objectResponse_.Object == null)
                            {
                                // Thrown when an error status arrives with a body that yields no
                                // ErrorModel, so a 400 with an empty body reports "Response was
                                // null which was not expected." rather than "Bad Request".
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The message text is fixed per status code, while the server's own
                            // explanation travels in the ErrorModel and the raw text.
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
                            // A 500 is reported the same way as a 400, through the typed
                            // exception, only with the message "Server Error".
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
                            // 401 and 403 are kept apart, "Unauthorized" versus "Forbidden", so
                            // callers can tell a missing login from a refused permission by the
                            // message as well as by the status.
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
                            // Content is checked for null before reading, so an unexpected status
                            // with no body still produces an exception rather than a
                            // NullReferenceException.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposing here comes after every read of the response body in the
                        // branches above, since the finally only runs once the try block has
                        // returned or thrown.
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
    
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task DeleteSharedSymbolAsync(System.Guid individualId, int sharedSymbolSettingsId)
        {
            // Forwards to the overload that takes a token, passing the shared
            // _cancellationTokenSource token, so this call can be cancelled only through that
            // class-wide source.
            return DeleteSharedSymbolAsync(individualId, sharedSymbolSettingsId, _cancellationTokenSource.Token); 
        }
    }
}
