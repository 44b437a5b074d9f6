/*
 * Calls report and settings endpoints of a remote service over a shared HttpClient and turns each
 * JSON reply into a typed result or an ApiException. Each async method builds a relative path in a
 * StringBuilder and lets PrepareRequest see the request and the builder before the URI is fixed.
 * It then sends with headers-only completion and branches on the numeric status: 200 is
 * deserialized through ReadObjectResponseAsync and returned, while 400, 500, 401 and 403 read an
 * ErrorModel and throw. Overloads without a token forward to the token-taking version using the
 * class-wide _cancellationTokenSource, so cancelling that source stops every call started through
 * them. The HttpClient itself is never disposed here; only each request and response is.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable  // Disable all warnings

namespace DorvoVan.UI.API.Clients.ReportService
{
	/// <summary>Invokes ReportService methods</summary>
	public partial class ReportServiceClient : IDisposable
	{
		/// <returns>Success</returns>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<TaxActivitySummaryResponse>> GetTaxActivitySummaryAsync(System.Guid individualId, System.Threading.CancellationToken cancellationToken)
		{
			// The path starts without a leading slash, so it is resolved against the client's
			// BaseAddress; under standard URI resolution that base needs a trailing slash, or its
			// last segment is replaced rather than extended.
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("individuals/");
			// The id is rendered with the invariant culture and then percent-escaped, so reserved
			// characters in its text cannot split or alter the path segment.
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/reports/tax-activity-summary");

			// The client is borrowed, not owned: disposeClient_ stays false throughout this
			// method, so _httpClient remains usable for later calls.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				// The request message is disposed when this block exits, whether the method
				// returns or throws, and that also releases any content attached to it.
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					// A GET carries no body here, so request_.Content stays null and every
					// exception below receives null as the request-body argument.
					request_.Method = new System.Net.Http.HttpMethod("GET");
					request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

					// PrepareRequest runs before the builder is turned into a string, so anything
					// it appends to or rewrites in urlBuilder_, or sets on request_, is part of
					// what is sent.
					PrepareRequest(client_, request_, urlBuilder_);

					var url_ = urlBuilder_.ToString();
					// RelativeOrAbsolute accepts the relative path built above; HttpClient
					// combines it with its BaseAddress when sending.
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

					// ResponseHeadersRead lets SendAsync complete as soon as the headers arrive,
					// leaving the body still on the connection; the response must therefore stay
					// undisposed until a branch below has read it.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					// Set to true and never cleared, so the finally below disposes the response on
					// every path out of the try, including each throw.
					var disposeResponse_ = true;
					try
					{
						// Response headers are gathered into one dictionary keyed by name so the
						// reader and every exception can expose them together.
						var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							// Content headers such as Content-Type are merged in after the
							// response headers, and an entry with the same name overwrites the
							// earlier one.
							foreach (var item_ in response_.Content.Headers)
								headers_[item_.Key] = item_.Value;
						}

						// Casting to int lets any numeric code be compared and reported, including
						// codes that HttpStatusCode has no named member for.
						var status_ = (int)response_.StatusCode;
						// Branches are tested in the order 200, 400, 500, 401, 403; any other
						// code, including other success codes such as 204, reaches the final else
						// and throws.
						if (status_ == 200)
						{
							// ReadObjectResponseAsync returns both the deserialized Object and the
							// raw Text; the text is kept so an exception can carry what the server
							// actually sent.
							var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<TaxActivitySummaryResponse>>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// A 200 whose body yields no object is treated as an error rather than
							// returned, so callers can rely on getting a non-null collection back.
							if (objectResponse_.Object == null)
							{
								// The request body is read back only when the content is
								// StringContent; this GET has none, so null is passed.
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							return objectResponse_.Object;
						}
						else
						if (status_ == 400)
						{
							// Error codes are deserialized as ErrorModel instead of the success
							// type, so the same reader yields the server's error payload.
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							// If the error body produces no ErrorModel, the untyped ApiException
							// is thrown instead, and the caller gets the raw text but no parsed
							// error object.
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							// Thrown even though parsing succeeded: a 400 never returns a value,
							// and the ErrorModel travels inside the exception for the caller to
							// inspect.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
						else
						if (status_ == 500)
						{
							// Server errors go through the same ErrorModel read, so a 500 whose
							// body is not an error object surfaces as the untyped exception just
							// below.
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							// Labelled Server Error; the status argument still carries 500 for
							// callers that branch on the number rather than on the message.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
						else
						if (status_ == 401)
						{
							// Authentication failures are read the same way; only the label on the
							// typed exception differs from the other error branches.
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
							// A 403 follows the same pattern as 401, so callers must check the
							// status, not just the exception type, to tell them apart.
							var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
						else
						{
							// Unlisted codes skip deserialization and read the body as plain text,
							// or null when there is no content; for a 404 the message becomes The
							// HTTP status code of the response was not expected (404).
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							// The raw text goes in as the response argument so whatever the server
							// sent stays available even though nothing was parsed.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
					}
					finally
					{
						// The flag is always true here, so the response and its streamed body are
						// released after a branch has read them or thrown.
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// disposeClient_ is never set to true, so this block leaves the shared client
				// open.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <returns>Success</returns>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, string>> GetAssetsMissingBasisImpactAsync(System.Guid individualId, GetAssetsMissingBasisImpactQuery body)
		{
			// Forwards with the token of the class-wide _cancellationTokenSource, so this call can
			// be stopped only by cancelling that shared source.
			return GetAssetsMissingBasisImpactAsync(individualId, body, _cancellationTokenSource.Token);
		}

		/// <returns>Success</returns>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual async System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, string>> GetAssetsMissingBasisImpactAsync(System.Guid individualId, GetAssetsMissingBasisImpactQuery body, System.Threading.CancellationToken cancellationToken)
		{
			// Builds individuals/{escaped id}/reports/assets-missing-basis-impact; the filters
			// travel in the POST body, not in the path.
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("individuals/");
			urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/reports/assets-missing-basis-impact");

			// The same borrowed client is used for the POST, and the same disposal rules hold:
			// request and response are released here, the client is not.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					// The query is serialized with the client's shared _settings; Json.NET writes
					// a null body as the JSON literal null rather than sending an empty request.
					var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
					// The content type is set on the content headers, replacing the text/plain
					// type that StringContent would otherwise send.
					content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
					// Once attached, content_ is owned by request_ and is disposed together with
					// it when the using block ends.
					request_.Content = content_;
					// POST lets the query object travel as a JSON body while the reply is still
					// read as data.
					request_.Method = new System.Net.Http.HttpMethod("POST");
					request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

					// PrepareRequest now sees a request that already carries its body and headers,
					// so it can inspect or adjust them before the URI is fixed.
					PrepareRequest(client_, request_, urlBuilder_);

					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

					// The caller's token covers sending and header receipt here, and the same
					// token is passed on to ReadObjectResponseAsync for reading the body.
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

						// The same status order applies, and a 200 is the only way to get the
						// dictionary back.
						var status_ = (int)response_.StatusCode;
						if (status_ == 200)
						{
							// The success body is deserialized as a dictionary from string keys to
							// string values, whatever names the server chooses for the keys.
							var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.IDictionary<string, string>>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								// Here request_.Content is the StringContent built above, so the
								// exception includes the serialized query JSON read back from it.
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
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}
							// A rejected query ends here with both the server's ErrorModel and the
							// JSON that was posted, which lets a failure be matched to its input.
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
							// A 500 on this POST still carries the posted JSON, since the request
							// content is StringContent on every branch of this method.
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
							// Unauthorized replies need an ErrorModel body too; without one the
							// untyped exception above is raised instead.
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
							// A Forbidden reply is reported with the same arguments as the other
							// typed errors, differing only in label and status.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
						else
						{
							// The unexpected-status branch reads the reply as text only, so a body
							// that is not valid JSON cannot cause a deserialization failure here.
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							// For an unlisted status such as 404, both the raw reply and the
							// posted query JSON are attached to the exception.
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
					}
					finally
					{
						// Disposal here happens after any read of the body, which the headers-only
						// send made necessary.
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// Never true in this method, so _httpClient survives the call.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <returns>Success</returns>
		/// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
		public virtual System.Threading.Tasks.Task<SettingsOptions> GetSettingOptionsResponseAsync()
		{
			// Token-less overload for the settings call; it uses the shared source's token like
			// the other short overloads.
			return GetSettingOptionsResponseAsync(_cancellationTokenSource.Token);
		}

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<SettingsOptions> GetSettingOptionsResponseAsync(System.Threading.CancellationToken cancellationToken)
        {
            // The path has no individual id; settings-options is requested on its own, relative to
            // the client's base address.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("settings-options");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // This call asks for application/json in its Accept header, where the two
                    // reports above asked for text/plain.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // No content is attached before PrepareRequest, so only headers and the
                    // builder are available to it here.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Cancelling the token before the headers arrive ends the send with an
                    // exception and no branch below runs.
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

                        // Status handling mirrors the report calls, so callers catch the same
                        // exception shapes for settings as for reports.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // A 200 is deserialized straight into SettingsOptions; a body
                            // producing no object is rejected just below rather than returned.
                            var objectResponse_ = await ReadObjectResponseAsync<SettingsOptions>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // This GET again has no content, so the request-body argument is
                                // null.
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
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Bad Request carries the parsed ErrorModel, even though this call
                            // sends no parameters of its own.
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
                            // The status value 500 and the raw text are both kept, so the parsed
                            // model is not the only record of the failure.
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
                            // As in the other methods, an unauthorized reply never yields a
                            // SettingsOptions value.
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
                            // A forbidden reply ends the call; nothing is returned for it.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Content may be null on a response, and then the exception carries
                            // null instead of reply text.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The status number is placed in the message text as well as in its
                            // own argument, so logs that show only the message still record it.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposing here releases the connection that the headers-only send left
                        // open.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The client outlives this call because this flag is never set.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<TransactionCapitalGain> GetTransactionCapitalGainsAsync(System.Guid individualId, long transactionId)
        {
            // Forwards with the shared source's token; there is no per-call timeout or
            // cancellation on this overload.
            return GetTransactionCapitalGainsAsync(individualId, transactionId, _cancellationTokenSource.Token);
        }

        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<TransactionCapitalGain> GetTransactionCapitalGainsAsync(System.Guid individualId, long transactionId, System.Threading.CancellationToken cancellationToken)
        {
            // Builds individuals/{individualId}/transactions/{transactionId}/capital-gains,
            // placing both ids into the path.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions/");
            // The long id is also converted with the invariant culture and escaped, so the current
            // culture is not used when writing the number.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(transactionId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/capital-gains");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // Asks for application/json, matching the object the 200 branch deserializes.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // The caller's token governs this send; cancelling it aborts the request
                    // before any status branch runs.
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

                        // The status is checked once, and exactly one branch then returns or
                        // throws.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The 200 body is read as a single TransactionCapitalGain rather than
                            // a collection.
                            var objectResponse_ = await ReadObjectResponseAsync<TransactionCapitalGain>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // A transaction that comes back with a 200 but no object is
                                // reported as an error instead of being returned as null.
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
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // A bad request for a transaction id ends here with the server's
                            // ErrorModel.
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
                            // The Server Error label applies only to status 500; any other 5xx
                            // code falls through to the final else.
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
                            // Unauthorized replies are typed only when their body parses as an
                            // ErrorModel.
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
                            // A Forbidden reply is thrown with the parsed ErrorModel attached, in
                            // the same shape as the other typed errors.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // No request content exists for this GET, so only the reply text is
                            // read here.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // For example, a 404 for an unknown transaction lands here, since this
                            // method lists no branch for that code.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is released after reading or throwing, as in the other
                        // methods.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The borrowed client stays open for the next call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="body">The query filters for the transactions portfolio data report.</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, TransactionPortfolioData>> GetTransactionsPortfolioDataAsync(System.Guid individualId, GetTransactionsPortfolioDataQuery body)
        {
            // Passes the filter body on unchanged with the shared source's token, so cancellation
            // comes only from _cancellationTokenSource.
            return GetTransactionsPortfolioDataAsync(individualId, body, _cancellationTokenSource.Token);
        }
	}
}

#pragma warning restore  // Enable all warnings
