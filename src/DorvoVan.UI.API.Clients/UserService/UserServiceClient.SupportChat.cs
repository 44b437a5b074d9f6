/*
 * Wraps user-service HTTP endpoints that record a user's platform usage purpose and fetch a
 * Zendesk chat JWT, plus a token-less overload for an Intercom hash. Each call builds a relative
 * URL around the escaped user id, lets PrepareRequest adjust the request, and sends it through the
 * shared _httpClient. Once the response headers arrive, it maps the status code: 200 succeeds,
 * while 400, 500, 401 and 403 are read as ErrorModel and thrown as ApiException<ErrorModel>. Any
 * other code throws a plain ApiException that carries the raw body. Overloads without a token use
 * the class-wide _cancellationTokenSource token.
 */
namespace DorvoVan.UI.API.Clients.UserService
{
	#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
	#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
	#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
	#pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
	#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member 'Type_or_Member'"
	
	public partial class UserServiceClient : System.IDisposable
	{
		/// <summary>Set or update platform usage purpose for a user</summary>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual async System.Threading.Tasks.Task SetPlatformPurposeAsync(string userId, SetPlatformPurposeCommand body, System.Threading.CancellationToken cancellationToken)
		{
			// Only null is rejected here; an empty id passes and produces the path
			// "users//onboarding/platform-purpose", because escaping "" yields "".
			if (userId == null)
				throw new System.ArgumentNullException("userId");
	
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("users/");
			// EscapeDataString keeps the id inside one path segment, so an id such as "a b/c"
			// becomes "a%20b%2Fc" rather than adding a new segment.
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
			// The URL has no scheme or host, so when the request is sent, HttpClient resolves it
			// against the client's BaseAddress.
			urlBuilder_.Append("/onboarding/platform-purpose");
	
			var client_ = _httpClient;
			// The client is shared and owned by the class, so this flag stays false and the outer
			// finally never disposes it.
			bool disposeClient_ = false;
			try
			{
				// Disposing the request also disposes its StringContent, which is why the error
				// paths read the request body inside this block.
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					// With Newtonsoft, a null body serializes to the JSON literal "null", so a
					// null command is still posted rather than rejected.
					var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
					var content_ = new System.Net.Http.StringContent(json_);
					// StringContent starts with a text/plain content type, so it is replaced here
					// to make the server parse the body as JSON.
					content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
					request_.Content = content_;
					request_.Method = new System.Net.Http.HttpMethod("POST");
					
					// PrepareRequest runs before the builder is turned into a string, so it can
					// still change the URL as well as the request.
					PrepareRequest(client_, request_, urlBuilder_);
	
					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
	
					// ResponseHeadersRead returns as soon as the headers arrive, so the body stays
					// on the connection until it is read, and the response must stay alive until
					// the status handling below finishes.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					// The response is disposed in the finally block whether the call returns or
					// throws.
					var disposeResponse_ = true;
					try
					{
						// Response headers and content headers are merged into one dictionary for
						// the exceptions; if a key appears in both, the content header value wins
						// because it is written last.
						var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}
	
						// The raw numeric code is compared, so only these exact values are
						// handled; for example, 201 or 204 falls through to the unexpected-status
						// branch.
						var status_ = (int)response_.StatusCode;
						if (status_ == 200)
						{
							// Success ignores any response body; this call has no result.
							return;
						}
						else
						if (status_ == 400)
						{
							// A 400 body is expected to be an ErrorModel; its parsed Object and
							// raw Text both travel on the exception.
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// If the error body parses to null, a plain ApiException with the raw
							// text is thrown instead of the typed one, so callers catching
							// ApiException<ErrorModel> will not see this case.
							if (objectResponse_.Object == null)
							{
								// The request body is read back from the StringContent so the
								// exception records exactly what was sent; this is only possible
								// because the request is still undisposed here.
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
						else
						if (status_ == 500)
						{
							// A 500 is handled like the 400 branch, apart from the "Server Error"
							// message.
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
							// A 401 follows the same read-then-throw pattern, with the message
							// "Unauthorized".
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
							// A 403 follows the same pattern, with the message "Forbidden".
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
						else
						{
							// For unlisted codes the body is not parsed; it is kept as raw text,
							// or as null when the response has no content.
							var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							// For example, a 404 gives the message "The HTTP status code of the
							// response was not expected (404)." along with the raw body text.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
					}
					finally
					{
						// Because disposeResponse_ is never cleared, the response is always
						// disposed when the method leaves, including after a throw.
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
	
		/// <param name="userId">The Id of the user (not the profile)</param>
		/// <returns>Successfully generated Zendesk JWT</returns>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual System.Threading.Tasks.Task<ZendeskChatJwt> GetZendeskChatJwtAsync(string userId)
		{
			// Cancelling the class-wide token source aborts every call made through these
			// token-less overloads at once.
			return GetZendeskChatJwtAsync(userId, _cancellationTokenSource.Token);
		}
	
		/// <param name="userId">The Id of the user (not the profile)</param>
		/// <returns>Successfully generated Zendesk JWT</returns>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual async System.Threading.Tasks.Task<ZendeskChatJwt> GetZendeskChatJwtAsync(string userId, System.Threading.CancellationToken cancellationToken)
		{
			// As above, only null is rejected; an empty id yields "users//zendesk/chat-jwt".
			if (userId == null)
				throw new System.ArgumentNullException("userId");
	
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("users/");
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/zendesk/chat-jwt");
	
			var client_ = _httpClient;
			bool disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					request_.Method = new System.Net.Http.HttpMethod("GET");
					// The request asks for text/plain, yet a 200 body is still deserialized as a
					// ZendeskChatJwt object below.
					request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
					
					// The hook gets the same chance to change the request and URL as in the POST
					// call, and here no body is attached.
					PrepareRequest(client_, request_, urlBuilder_);
	
					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
	
					// The headers-first read means the JWT body is only read inside
					// ReadObjectResponseAsync, while the response is still open.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}
	
						var status_ = (int)response_.StatusCode;
						if (status_ == 200)
						{
							// Deserialization uses the same helper as the error branches, so the
							// JWT parse and the error-model parse share behavior.
							var objectResponse_ = await ReadObjectResponseAsync<ZendeskChatJwt>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// A 200 whose body parses to null is turned into an exception, so
							// callers never receive a null JWT.
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							// The parsed object is returned before the finally disposes the
							// response, which is safe because the body has already been read.
							return objectResponse_.Object;
						}
						else
						if (status_ == 400)
						{
							// From here on, error handling matches SetPlatformPurposeAsync status
							// by status: 400, 500, 401 and 403 yield ApiException<ErrorModel>, or
							// a plain ApiException when the error body is empty.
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
							// As in the POST call, unexpected codes keep the raw body rather than
							// trying to parse it.
							var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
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
				// The flag is always false here, so the shared client outlives this call.
				if (disposeClient_)
					client_.Dispose();
			}
		}
	
		/// <param name="userId">The Id of the user (not the profile)</param>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual System.Threading.Tasks.Task<string> GetIntercomHashAsync(string userId)
		{
			// Forwards to the overload that takes a token, passing the class-wide token, so
			// cancellation behaves as for GetZendeskChatJwtAsync.
			return GetIntercomHashAsync(userId, _cancellationTokenSource.Token);
		}
	}
}
#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 472
#pragma warning restore 114
#pragma warning restore 108
