/*
 * Wraps HTTP GET calls to a report service: each method builds a relative URL under an individual
 * and report, sends it through the shared `_httpClient`, and turns the response into either a
 * deserialized result or a thrown ApiException. Both request methods take the same path: build the
 * URL, let PrepareRequest adjust it, send the request, merge response and content headers, then
 * branch on the status code. Code 200 returns the parsed body. Codes 400, 401, 403 and 500 throw
 * ApiException<ErrorModel>, and any other code throws a plain ApiException with the raw body.
 * Overloads without a token pass in `_cancellationTokenSource.Token`.
 */
namespace DorvoVan.UI.API.Clients.ReportService {

	public partial class ReportServiceClient : System.IDisposable {
		/// <summary>Gets time series capital gains.</summary>
		/// <returns>Returns time series.</returns>
		/// <exception cref="ApiException">Unable to get time series capital gains.</exception>
		public virtual async System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, CapitalGainDataPoint>> GetTimeSeriesCapitalGainsAsync(System.Guid individualId, System.Guid reportId, ChartTimeSpan? chartTimeSpan, System.Threading.CancellationToken cancellationToken)
		{
			// The path is relative and has no leading slash. Both ids are formatted with the
			// invariant culture and then escaped, so the URL text does not depend on the current
			// thread's culture.
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/reports/").Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/time-series-capital-gains");
			// The '?' is appended even when no query parameter follows. Each parameter that is
			// present adds "name=value&", and the trim below cleans up the end.
			urlBuilder_.Append('?');
			if (chartTimeSpan != null)
			{
				// For example, a non-null chartTimeSpan gives
				// ".../time-series-capital-gains?chartTimeSpan=<value>&". A null value adds
				// nothing, which leaves a bare '?'.
				urlBuilder_.Append(System.Uri.EscapeDataString("chartTimeSpan")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(chartTimeSpan, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
			}
			// Dropping the last character removes either the trailing '&' or the lone '?'. With no
			// time span the URL ends in "/time-series-capital-gains", and with one it ends in
			// "?chartTimeSpan=<value>".
			urlBuilder_.Length--;

			// The client is the shared instance. disposeClient_ is false, so the finally block
			// below never disposes it and later calls can still use it.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					request_.Method = new System.Net.Http.HttpMethod("GET");
					request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

					// PrepareRequest receives the builder before url_ is read from it, so any
					// change it makes to the URL takes effect. Reading the string before this call
					// would silently drop those changes.
					PrepareRequest(client_, request_, urlBuilder_);

					var url_ = urlBuilder_.ToString();
					// RelativeOrAbsolute accepts the relative path built above, so HttpClient
					// resolves it against its base address.
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
					// ResponseHeadersRead returns as soon as the headers arrive, and the body is
					// streamed later by ReadObjectResponseAsync or ReadAsStringAsync. The response
					// must therefore stay undisposed until those reads finish, which is why
					// disposal happens in the finally block.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						// Response headers and content headers are merged into one dictionary for
						// the exceptions and the deserializer. A content header with the same key
						// overwrites the response entry through the indexer.
						var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
							{
								headers_[item_.Key] = item_.Value;
							}
						}

						// The status is compared as an int, so an unlisted code falls through to
						// the final else rather than failing.
						var status_ = (int) response_.StatusCode;
						if (status_ == 200)
						{
							// A 200 body is deserialized into the dictionary type. If that yields
							// null, an ApiException is thrown carrying the raw text, so the caller
							// never receives null.
							var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.IDictionary<string, CapitalGainDataPoint>>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								// Every exception carries the request URI and headers. The request
								// body is included only when it is StringContent, and this GET
								// sets no content, so it is null here.
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}

							return objectResponse_.Object;
						}
						else
						if (status_ == 400)
						{
							// Codes 400, 500, 401 and 403 are handled identically apart from the
							// message. Each parses the body as ErrorModel and throws
							// ApiException<ErrorModel> holding the parsed model; an unparseable or
							// null model throws the plain ApiException instead.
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
							// For any other status, the body is read as plain text (null when
							// there is no content) and the code is put in the message. For
							// example, a 404 produces "The HTTP status code of the response was
							// not expected (404).".
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
					}
					finally
					{
						// disposeResponse_ is always true in this method, so the response is
						// disposed on both the return path and every throw path. This is safe
						// because the returned object has already been fully deserialized.
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// Because disposeClient_ stays false, the shared client survives this call.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <summary>Gets the export options for a given report</summary>
		/// <returns>Returns a list of export category groups</returns>
		/// <exception cref="ApiException">Unable to get export options.</exception>
		public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ExportCategoryGroup>> GetExportOptionsAsync(System.Guid individualId, System.Guid reportId)
		{
			// The caller cannot cancel through this overload. Cancellation follows the client's
			// own `_cancellationTokenSource`, so cancelling that source stops every call made
			// through these convenience overloads.
			return GetExportOptionsAsync(individualId, reportId, _cancellationTokenSource.Token);
		}

		/// <summary>Gets the export options for a given report</summary>
		/// <returns>Returns a list of export category groups</returns>
		/// <exception cref="ApiException">Unable to get export options.</exception>
		public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ExportCategoryGroup>> GetExportOptionsAsync(System.Guid individualId, System.Guid reportId, System.Threading.CancellationToken cancellationToken)
		{
			// The URL is built the same way as above, but with no query string, so there is no '?'
			// and no trailing character to trim.
			var urlBuilder_ = new System.Text.StringBuilder();
			urlBuilder_.Append("individuals/").Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/reports/").Append(System.Uri.EscapeDataString(ConvertToString(reportId, System.Globalization.CultureInfo.InvariantCulture)));
			urlBuilder_.Append("/export-options");

			// The shared client is borrowed and never disposed here, as in the method above.
			var client_ = _httpClient;
			var disposeClient_ = false;
			try
			{
				using (var request_ = new System.Net.Http.HttpRequestMessage())
				{
					request_.Method = new System.Net.Http.HttpMethod("GET");
					request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

					// As before, PrepareRequest must run before url_ is taken from the builder so
					// that its edits are applied.
					PrepareRequest(client_, request_, urlBuilder_);

					var url_ = urlBuilder_.ToString();
					request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
					// The body is not buffered, so the response stays open until the status branch
					// has read it.
					var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
					var disposeResponse_ = true;
					try
					{
						// The merged header dictionary is passed both to ReadObjectResponseAsync
						// and to every exception thrown below.
						var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
						if (response_.Content != null && response_.Content.Headers != null)
						{
							foreach (var item_ in response_.Content.Headers)
							{
								headers_[item_.Key] = item_.Value;
							}
						}

						var status_ = (int) response_.StatusCode;
						if (status_ == 200)
						{
							// A 200 body is deserialized as a collection of ExportCategoryGroup,
							// and a null result is rejected with an ApiException. An empty
							// collection is still returned normally.
							var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<ExportCategoryGroup>>(response_, headers_, cancellationToken).ConfigureAwait(false);
							if (objectResponse_.Object == null)
							{
								throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
							}

							return objectResponse_.Object;
						}
						else
						if (status_ == 400)
						{
							// Error codes 400, 500, 401 and 403 each expect an ErrorModel body and
							// throw a typed exception carrying it.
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
							// Unlisted codes keep the raw body text, which may be null, so the
							// caller can inspect what the server sent.
							var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
							throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
						}
					}
					finally
					{
						// The response is disposed whether the method returns or throws.
						if (disposeResponse_)
							response_.Dispose();
					}
				}
			}
			finally
			{
				// The shared client is never disposed by this method.
				if (disposeClient_)
					client_.Dispose();
			}
		}

		/// <summary>Exports the current report to a file in the specified type.</summary>
		/// <param name="exportTypeOption">This parameter is only required for these ExportTypes `CtcImport`, `Koinly`, `Turbotax`, `Cointracking`.</param>
		/// <returns>Returns the exported file.</returns>
		/// <exception cref="ApiException">Unable to export report.</exception>
		public virtual System.Threading.Tasks.Task<FileResponse> ExportReportAsync(System.Guid individualId, System.Guid reportId, ExportType exportType, ConsolidateOption consolidateOption, ExportTypeOption? exportTypeOption)
		{
			// This forwards to the overload that takes a cancellation token, supplying
			// `_cancellationTokenSource.Token`. exportTypeOption may be null and is passed through
			// unchanged.
			return ExportReportAsync(individualId, reportId, exportType, consolidateOption, exportTypeOption, _cancellationTokenSource.Token);
		}
	}
}
