/*
 * Calls user-service HTTP endpoints: one looks up an agent by email with GET agents?email=...,
 * another fetches a user's authentication methods with GET users/{id}/authentication-methods, and
 * a short overload forwards a removal request for an external authentication method. Each async
 * method builds a relative URL in a StringBuilder and lets PrepareRequest see the request and
 * builder before the URL is read. It then sends through the shared _httpClient and branches on the
 * status code. A 200 is deserialized through ReadObjectResponseAsync; 400, 401, 403 and 500 are
 * turned into ApiException<ErrorModel>; any other status becomes an ApiException holding the raw
 * body.
 */
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DorvoVan.UI.API.Clients.UserService
{
	public partial class UserServiceClient : global::System.IDisposable
	{
		/// <summary>
		/// Returns the agent for the given email and never returns null. A null email throws
		/// ArgumentNullException before any request is built, and every non-200 status ends in an
		/// exception.
		/// </summary>
		public virtual async Task<Agent> GetAgentByEmailAsync(string email, global::System.Threading.CancellationToken cancellationToken)
		{
			if (email == null)
				throw new global::System.ArgumentNullException("email");

			var urlBuilder_ = new global::System.Text.StringBuilder();
			urlBuilder_.Append("agents");
			urlBuilder_.Append('?');
			urlBuilder_.Append(global::System.Uri.EscapeDataString("email")).Append('=').Append(global::System.Uri.EscapeDataString(ConvertToString(email, global::System.Globalization.CultureInfo.InvariantCulture))).Append('&');
			// Drops the trailing '&' left by the last pair, so a single parameter leaves exactly
			// one "email=value" after the '?'.
			urlBuilder_.Length--;

			var client_ = _httpClient;
			// Stays false, so the finally block below never disposes _httpClient and the shared
			// client outlives this call.
			var disposeClient_ = false;
			try
			{
				using (var request_ = new global::System.Net.Http.HttpRequestMessage())
				{
					request_.Method = new global::System.Net.Http.HttpMethod("GET");
					request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
					// PrepareRequest runs before urlBuilder_ is turned into a string, so any
					// change it makes to the builder ends up in the request URI.
					PrepareRequest(client_, request_, urlBuilder_);
					var url_ = urlBuilder_.ToString();
					// A relative URI such as "agents?email=..." is combined by HttpClient with its
					// BaseAddress when the request is sent.
					request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
					// ResponseHeadersRead returns once the headers arrive and leaves the body to
					// be streamed later. The response therefore must stay undisposed until
					// ReadObjectResponseAsync or ReadAsStringAsync has read it.
					var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						// Response headers go into a dictionary first, and content headers are
						// copied over them, so a content header wins if the same key appears in
						// both.
						var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}

						var status_ = (int)response_.StatusCode;
						if (status_ == 200)
						{
							var objectResponse_ = await ReadObjectResponseAsync<Agent>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// A 200 whose body deserializes to null, for example the literal
							// "null", is reported as an ApiException rather than returned. This
							// keeps the non-null guarantee for callers.
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							return objectResponse_.Object;
						}
						else
						if (status_ == 400)
						{
							// Error statuses share one pattern: the body is read as ErrorModel, a
							// null model falls back to a plain ApiException, and otherwise the
							// model travels inside ApiException<ErrorModel> with a short status
							// label. The checks are mutually exclusive, so the 400, 500, 401, 403
							// order has no effect.
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						if (status_ == 500)
						{
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						if (status_ == 401)
						{
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						if (status_ == 403)
						{
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						{
							// Every other status, including 204 or 404, lands here. The body is
							// read as text when content exists, and the message embeds the code,
							// as in "(404)".
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							// The request body is attached to the exception only when it is
							// StringContent. This GET sets no content, so that argument is null.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
					}
					finally
					{
						// disposeResponse_ is never cleared in this method, so the response is
						// always disposed once the branch finishes or throws.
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
		/// Convenience overload that passes the token of the shared _cancellationTokenSource, so
		/// cancelling that source cancels this call.
		/// </summary>
		public virtual Task<UserAuthenticationMethods> GetAuthenticationMethodsAsync(string userId)
		{
			return GetAuthenticationMethodsAsync(userId, _cancellationTokenSource.Token);
		}
		/// <summary>
		/// Same request pipeline as the email lookup, but the user id is a path segment instead of
		/// a query parameter, and a 200 yields UserAuthenticationMethods.
		/// </summary>
		public virtual async Task<UserAuthenticationMethods> GetAuthenticationMethodsAsync(string userId, global::System.Threading.CancellationToken cancellationToken)
		{
			if (userId == null)
				throw new global::System.ArgumentNullException("userId");

			var urlBuilder_ = new global::System.Text.StringBuilder();
			urlBuilder_.Append("users/");
			// EscapeDataString keeps the id inside one path segment. For example "a/b" becomes
			// "users/a%2Fb/authentication-methods" instead of adding an extra segment.
			urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(userId, global::System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/authentication-methods");

			var client_ = _httpClient;
			// Left false so the shared _httpClient is not disposed in the finally block.
			var disposeClient_ = false;
			try
			{
				using (var request_ = new global::System.Net.Http.HttpRequestMessage())
				{
					request_.Method = new global::System.Net.Http.HttpMethod("GET");
					request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
					// Must come before url_ is read so that builder changes made in PrepareRequest
					// take effect.
					PrepareRequest(client_, request_, urlBuilder_);
					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);
					// Headers-only completion; the body is consumed later in whichever status
					// branch runs, still inside the try that disposes the response.
					var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						// Merged header dictionary passed to ReadObjectResponseAsync and to every
						// exception, with content headers overriding duplicate keys.
						var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}

						var status_ = (int)response_.StatusCode;
						if (status_ == 200)
						{
							var objectResponse_ = await ReadObjectResponseAsync<UserAuthenticationMethods>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// A null deserialization result on 200 throws instead of returning, so
							// callers never receive a null UserAuthenticationMethods.
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							return objectResponse_.Object;
						}
						else
						if (status_ == 400)
						{
							// Same error mapping as the email lookup: the ErrorModel is parsed, a
							// null model gives a plain ApiException, and otherwise
							// ApiException<ErrorModel> labelled "Bad Request" is thrown.
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						if (status_ == 500)
						{
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						if (status_ == 401)
						{
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						if (status_ == 403)
						{
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
						else
						{
							// Fallback for unlisted statuses; the raw text body, or null when
							// there is no content, is kept on the exception for diagnosis.
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? (await request_.Content.ReadAsStringAsync().ConfigureAwait(false)) : null);
						}
					}
					finally
					{
						// Always true here, so the streamed response is released on both the
						// return path and every throw path.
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
		/// Forwards to the four-argument overload with the token of the shared
		/// _cancellationTokenSource, so callers that omit a token still share the client-wide
		/// cancellation.
		/// </summary>
		public virtual Task RemoveExternalAuthenticationMethodAsync(string userId, string provider, string key)
		{
			return RemoveExternalAuthenticationMethodAsync(userId, provider, key, _cancellationTokenSource.Token);
		}
	}
}
