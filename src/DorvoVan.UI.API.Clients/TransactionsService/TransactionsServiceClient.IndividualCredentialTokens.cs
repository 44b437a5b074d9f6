/*
 * Sends HTTP DELETE requests to the transactions service to remove credential tokens, either for
 * one account of an individual or for the individual as a whole, and turns the response status
 * into a plain return or a thrown ApiException. Each request method builds a relative URL from
 * escaped GUIDs, lets PrepareRequest adjust the request and builder, and sends through the shared
 * _httpClient. It then reads headers and dispatches on the status code. Overloads without a token
 * pass the class-wide _cancellationTokenSource.Token, so cancelling that source cancels every call
 * made through those overloads.
 */
namespace DorvoVan.UI.API.Clients.TransactionsService
{

	public partial class TransactionsServiceClient : System.IDisposable
	{
		/// <summary>
		/// Deletes the tokens under one account of an individual; it completes normally only when
		/// the service answers 204, and every other status ends in an exception.
		/// </summary>
		public virtual async System.Threading.Tasks.Task DeleteAccountCredentialTokensAsync(System.Guid individualId, System.Guid accountId, System.Threading.CancellationToken cancellationToken)
		{
			// For individualId A and accountId B the builder ends as
			// "individuals/A/accounts/B/tokens", a relative path with no leading slash.
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("individuals/");
			// The invariant culture keeps the text independent of the thread culture, and escaping
			// stops any reserved characters in the converted value from adding path segments.
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/accounts/");
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(accountId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/tokens");
			// The client is the shared instance and is not owned by this call; disposeClient_
			// stays false, so the outer finally leaves it open for later requests.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					// The method is built from the string "DELETE", which matches
					// HttpMethod.Delete.
					request_.Method = new System.Net.Http.HttpMethod("DELETE");


					// PrepareRequest gets the builder before the URL string is taken, so any
					// change it makes to the builder ends up in the request URI.
					PrepareRequest(client_, request_, urlBuilder_);

					var url_ = urlBuilder_.ToString();
					// A relative URI is resolved against the HttpClient base address when sent; an
					// absolute result from PrepareRequest is used as it stands.
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);


					// With ResponseHeadersRead the call returns once headers arrive and the body
					// is still unread, so the response must be disposed below to release the
					// connection.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					// The flag is never cleared in this method, so the finally block always
					// disposes the response, including when an exception is thrown.
					var disposeResponse_ = true;
					try
					{
						// Response headers are collected first; content headers are then merged
						// in, and on a key clash the content header value replaces the earlier
						// one.
						var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
							{
								headers_[item_.Key] = item_.Value;
							}
						}

						// The enum is cast to int so codes without a named HttpStatusCode member
						// can still be matched and reported.
						var status_ = (int)response_.StatusCode;
						// Only 204 counts as success; a 200 OK, for example, falls to the last
						// branch and throws "status code not expected (200)".
						if (status_ == 204)
						{
							return;
						}
						else
						if (status_ == 400)
						{
							// For 400 the body is parsed as ErrorModel; the raw text is kept as
							// well so the exception can carry both.
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// When the body parses to null, a non-generic ApiException with the
							// raw text is thrown, because there is no ErrorModel to attach.
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							// The request body goes into the exception only when the request
							// carries StringContent; for any other content type, or for no
							// content, that argument is null.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
						else
						if (status_ == 500)
						{
							// A 500 follows the same ErrorModel path as 400, with only the message
							// differing.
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
							// 401 and 403 are checked after 500; since the branches test exact
							// codes, their order does not affect which one runs.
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
							// Unlisted codes are not parsed as ErrorModel; the body is read as
							// plain text, and a missing content yields null text.
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
					}
					finally
					{
						// Runs after the return on 204 and after any throw, so the response is
						// disposed on every path.
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// disposeClient_ is false, so this never disposes the shared client.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <summary>
		/// Passes the class-wide token, so this call is cancelled when that shared source is
		/// cancelled.
		/// </summary>
		public virtual System.Threading.Tasks.Task DeleteIndividualCredentialTokensAsync(System.Guid individualId)
		{
			return DeleteIndividualCredentialTokensAsync(individualId, _cancellationTokenSource.Token);
		}

		/// <summary>
		/// Same flow as the account-level delete, but the path stops at the individual, so it
		/// targets all of that individual's tokens rather than one account's.
		/// </summary>
		public virtual async System.Threading.Tasks.Task DeleteIndividualCredentialTokensAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
		{
			// For individualId A the URL becomes "individuals/A/tokens".
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("individuals/");
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/tokens");
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					request_.Method = new System.Net.Http.HttpMethod("DELETE");


					PrepareRequest(client_, request_, urlBuilder_);

					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);


					// Sent with the caller's token; cancelling it aborts the send and the header
					// read, and the exception propagates through both finally blocks.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
							{
								headers_[item_.Key] = item_.Value;
							}
						}

						var status_ = (int)response_.StatusCode;
						// As in the account variant, only 204 returns normally.
						if (status_ == 204)
						{
							return;
						}
						else
						if (status_ == 400)
						{
							// Error bodies for 400, 500, 401 and 403 are read with
							// ReadObjectResponseAsync and the caller's token, so a long body read
							// can also be cancelled.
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
							// The status code is placed in the message text, so for a 404 the
							// message reads "not expected (404)".
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
					}
					finally
					{
						// Disposal here also covers the case where reading or parsing the error
						// body throws.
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
		public virtual System.Threading.Tasks.Task<GetMinSourceAssetBalanceResult> GetMinSourceAssetBalanceAsync(System.Guid individualId, string assetId)
		{
			// Forwards to the token-taking overload with the class-wide token, so callers of this
			// form cannot cancel the call on their own.
			return GetMinSourceAssetBalanceAsync(individualId, assetId, _cancellationTokenSource.Token);
		}

	}
}

#pragma warning restore  1591
