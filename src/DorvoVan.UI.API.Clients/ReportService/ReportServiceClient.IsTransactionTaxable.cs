
/*
 * Posts a taxability query for one individual to the report service and turns the reply into a
 * boolean or an exception. The query body is serialized to JSON with the shared settings, the
 * relative URL is built and handed to PrepareRequest, and the request goes through the shared
 * HttpClient. Response and content headers are gathered into one dictionary, and the status code
 * then picks the branch: 200 yields the decoded bool, while 400, 401, 403 and 500 yield typed
 * errors carrying ErrorModel. Any other code yields a generic error with the raw body.
 */
namespace DorvoVan.UI.API.Clients.ReportService {

		public partial class ReportServiceClient
		{

		/// <summary>
		/// Needs the individual's Guid for the path segment and a query object for the body;
		/// cancellationToken is passed both to the send and to response reading.
		/// </summary>
		public async global::System.Threading.Tasks.Task<bool> IsTransactionTaxableAsync(global::System.Guid individualId, GetTransactionTaxableQuery body, global::System.Threading.CancellationToken cancellationToken)
		{
            var client_ = _httpClient;
            // Stays false, so the finally below never disposes the injected client, which can be
            // reused across calls.
            var disposeClient_ = false;
            try
            {
                using (var request_ = new global::System.Net.Http.HttpRequestMessage())
                {
                    // Serializes with the client-wide settings from _settings.Value; a null body
                    // becomes the JSON literal null rather than an empty request.
                    var content_ = new global::System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    // The Guid is formatted with the invariant culture and escaped, giving a
                    // relative path such as individuals/{guid}/taxable that HttpClient resolves
                    // against its BaseAddress.
                    urlBuilder_.Append("individuals/"); urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(individualId, global::System.Globalization.CultureInfo.InvariantCulture))); urlBuilder_.Append("/taxable");

                    // Receives the builder before it is turned into a string, so any change it
                    // makes to the path becomes part of the request URI set below.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead returns as soon as the headers arrive and leaves the
                    // body unread, so the response must be disposed in the finally to release the
                    // connection.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers such as Content-Type are merged in after the response
                        // headers; on a duplicate key the content value overwrites the earlier
                        // one.
                        var headers_ = global::System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The body is decoded as a bool, and its Object is returned as the
                            // method's result.
                            var objectResponse_ = await ReadObjectResponseAsync<bool>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error replies are decoded as ErrorModel; when that yields null, a
                            // plain ApiException with the raw text is thrown instead of the typed
                            // one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // The request body is attached to the exception by reading it back
                                // as a string when the content is StringContent.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel along with the
                            // status, raw text, merged headers, URI and request headers.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // 500 follows the same null check and typed-exception pattern as 400
                            // and differs only in the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 and 403 repeat the same pattern; each branch tests one exact
                            // code, so their order does not change the outcome.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any other code, for example 404, throws with a message ending in
                            // (404). and the unparsed body, or with null when the response has no
                            // content.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is global::System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared, so the response is disposed on every
                        // path, including after a return or throw inside the try.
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

		}
}
