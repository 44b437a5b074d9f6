/*
 * Sends POST queries for an individual's portfolio data, a transaction's taxable flag and a
 * transaction's capital gain breakdown to a report service over the instance's shared HttpClient.
 * Each call builds a relative path under individuals/{id}, serializes its query object to JSON
 * with Newtonsoft, sends it, and maps the status code. A 200 returns the parsed body, 400, 401,
 * 403 and 500 throw ApiException<ErrorModel>, and any other code throws a plain ApiException
 * carrying the raw text. Every response body goes through ReadObjectResponseAsync, and
 * ConvertToString formats the path values. Overloads without a token use the instance's token
 * source, which CancelPendingRequests cancels and replaces and Dispose cancels before disposing
 * the client.
 */
namespace DorvoVan.UI.API.Clients.ReportService
{
    using System.Linq;

    public partial class ReportServiceClient : System.IDisposable
    {
        /// <param name="body">The query filters for the transactions portfolio data report.</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, TransactionPortfolioData>> GetTransactionsPortfolioDataAsync(System.Guid individualId, GetTransactionsPortfolioDataQuery body, System.Threading.CancellationToken cancellationToken)
        {
            if (individualId == null)
                throw new System.ArgumentNullException("individualId");
    
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            // ConvertToString renders a Guid in its 36-character hyphenated form, which holds only
            // hex digits and hyphens, so EscapeDataString leaves it unchanged.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/portfolio-data");
    
            // The instance's shared client is used and disposeClient_ is never set to true, so the
            // finally block below never disposes it. Its lifetime ends only in Dispose.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // Disposing the request at the end of this block also disposes its content. The
                // response is disposed separately in the inner finally.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // A null body is serialized as the JSON text null and still sent.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    // StringContent encodes the JSON as UTF-8. Its default content type header is
                    // then replaced by a bare application/json value.
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    // The Accept header asks for text/plain, but ReadObjectResponseAsync parses
                    // the body as JSON whatever content type comes back.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // This hook is called while the path is still in the builder, before
                    // RequestUri is assigned.
                    PrepareRequest(client_, request_, urlBuilder_);
    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
    
                    // This hook runs after RequestUri is set, so it sees the final relative URI
                    // just before sending.
                    PrepareRequest(client_, request_, url_);
    
                    // With ResponseHeadersRead the await completes once the headers arrive, and
                    // the body is read later from the open connection. That is why the response
                    // must stay undisposed until ReadObjectResponseAsync has finished with it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // Nothing resets this flag, so the finally below disposes the response on the
                    // return path and on every throw path.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary,
                        // which is passed to ReadObjectResponseAsync and to every ApiException. A
                        // content header with the same key as a response header replaces it
                        // through the indexer.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
    
                        // ProcessResponse runs before the status is examined, so it sees error
                        // responses as well. An exception thrown there skips all of the status
                        // mapping below.
                        ProcessResponse(client_, response_);
    
                        // The status is compared as an int, so codes without a named
                        // HttpStatusCode value still reach the final else.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The body is parsed as a string-keyed dictionary. A missing content
                            // object or a JSON null both leave Object null.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.IDictionary<string, TransactionPortfolioData>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 without a usable object is treated as an error rather than an
                            // empty result, so callers never receive null. For example, a body of
                            // null throws with status 200, and Text holds null only when
                            // ReadResponseAsString is set.
                            if (objectResponse_.Object == null)
                            {
                                // StringContent keeps its bytes in memory, so the JSON that was
                                // already sent can be read again and attached to the exception.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error statuses expect an ErrorModel body. If it is missing or is a
                            // JSON null, the plain ApiException above is thrown instead of the
                            // typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The generic exception carries the parsed ErrorModel so callers can
                            // catch ApiException<ErrorModel> and read the server's details. Its
                            // message is the status reason.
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
                            // Any status not listed, including other 2xx codes such as 201 or 204,
                            // lands here. The body is read as plain text without parsing, and the
                            // message names the code, for example "(404)". A null content object
                            // gives null text.
                            var responseText_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is released here even when a branch above threw, which
                        // frees the connection that ResponseHeadersRead left open.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is kept alive for later calls. Only Dispose disposes it.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <summary>Gets the taxable flag from a transaction given an individualId and transactionId.</summary>
        /// <param name="getTransactionTaxable">The query filter data to get the taxable flag from a transaction.</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<bool> GetTaxableAsync(System.Guid individualId, GetTransactionTaxableQuery getTransactionTaxable)
        {
            // The token is read from the instance's source at call time. A call made after
            // CancelPendingRequests gets the replacement source's token, and one already in flight
            // keeps the cancelled token.
            return GetTaxableAsync(individualId, getTransactionTaxable, _cancellationTokenSource.Token);
        }
    
        /// <summary>Gets the taxable flag from a transaction given an individualId and transactionId.</summary>
        /// <param name="getTransactionTaxable">The query filter data to get the taxable flag from a transaction.</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<bool> GetTaxableAsync(System.Guid individualId, GetTransactionTaxableQuery getTransactionTaxable, System.Threading.CancellationToken cancellationToken)
        {
            if (individualId == null)
                throw new System.ArgumentNullException("individualId");

            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            // The taxable query travels in the POST body, and only the individual is part of the
            // path: individuals/{id}/transactions/taxable.
            urlBuilder_.Append("/transactions/taxable");

            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The query object is serialized with the same settings as the other calls.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(getTransactionTaxable, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    PrepareRequest(client_, request_, url_);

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

                        // As in the other calls, the hook sees every response before the status
                        // mapping.
                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The body is expected to be a bare JSON boolean such as true, which
                            // is returned as the result.
                            var objectResponse_ = await ReadObjectResponseAsync<bool>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error bodies are handled exactly as in the portfolio data call, with
                            // ErrorModel parsing before the typed throw.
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
                            // Unlisted statuses throw with the raw body text and the numeric code
                            // in the message.
                            var responseText_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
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
                // The shared client survives this call as well.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
        
        /// <summary>Gets the capital gain breakdown for a transaction.</summary>
        /// <param name="body">The query filter data to get capital gain breakdown.</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<CapitalGainsBreakdownResult> GetCapitalGainBreakdownAsync(System.Guid individualId, long transactionId, GetTransactionCapitalGainsBreakdownQuery body)
        {
            // This uses the instance token, so CancelPendingRequests can abort it.
            return GetCapitalGainBreakdownAsync(individualId, transactionId, body, _cancellationTokenSource.Token);
        }
    
        /// <summary>Gets the capital gain breakdown for a transaction.</summary>
        /// <param name="body">The query filter data to get capital gain breakdown.</param>
        /// <returns>Success</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<CapitalGainsBreakdownResult> GetCapitalGainBreakdownAsync(System.Guid individualId, long transactionId, GetTransactionCapitalGainsBreakdownQuery body, System.Threading.CancellationToken cancellationToken)
        {
            if (individualId == null)
                throw new System.ArgumentNullException("individualId");
    
            // Both path values are formatted through ConvertToString with the invariant culture
            // before they are escaped.
            if (transactionId == null)
                throw new System.ArgumentNullException("transactionId");
    
            // The path carries two identifiers. For example, transactionId 12345 gives
            // individuals/{guid}/transactions/12345/breakdown, and invariant formatting means the
            // number never gains group separators. A negative id keeps its leading hyphen, which
            // escaping leaves as is.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(transactionId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/breakdown");
    
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The transaction is identified by the path, while the body carries only the
                    // breakdown query filters.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    PrepareRequest(client_, request_, urlBuilder_);
    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
    
                    PrepareRequest(client_, request_, url_);
    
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
    
                        ProcessResponse(client_, response_);
    
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // The 200 body is parsed as CapitalGainsBreakdownResult. A missing
                            // content object or a JSON null throws the "Response was null"
                            // exception below.
                            var objectResponse_ = await ReadObjectResponseAsync<CapitalGainsBreakdownResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // A 400 body is parsed as ErrorModel and raised as a typed "Bad
                            // Request" exception.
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
                            // A status with no dedicated branch produces an untyped exception
                            // carrying the raw body text.
                            var responseText_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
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
                // The client is not disposed here, so later calls on this instance can reuse it.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <summary>Cancels any pending requests.</summary>
        public void CancelPendingRequests()
        {
            // Cancelling the current source aborts requests that hold its token. Replacing it
            // means later token-less calls start with a fresh, uncancelled token. Calls that were
            // given their own token are not affected.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
        }
    
        /// <summary>
        /// Cancels in-flight calls that use the instance token, then asks the client to cancel all
        /// pending requests, including those with caller tokens, and finally disposes the client.
        /// HttpClient rejects sends after it is disposed, so the instance cannot be reused.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource?.Cancel();
            _httpClient?.CancelPendingRequests();
            _httpClient?.Dispose();
        }
    
        /// <summary>
        /// When true, the whole body is buffered into a string that is kept as Text and attached to
        /// exceptions. When false, the body streams straight into the serializer and Text stays
        /// empty, so error reports carry no response text.
        /// </summary>
        public bool ReadResponseAsString { get; set; }
    
    
        /// <summary>
        /// Turns a response body into a typed object paired with its raw text. It is used by every
        /// status branch that parses JSON, and it wraps Newtonsoft parse failures in ApiException
        /// with the status and headers attached.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(System.Net.Http.HttpResponseMessage response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Threading.CancellationToken cancellationToken)
        {
            // With no response or no content, it returns default(T) with empty text. For reference
            // types that is null, which callers turn into "Response was null", and for bool it is
            // false.
            if (response == null || response.Content == null)
            {
                return new ObjectResponseResult<T>(default(T), string.Empty);
            }
    
            if (ReadResponseAsString)
            {
                // Reads the entire body into memory first, so memory use grows with the response
                // size.
                var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    // Deserialization uses JsonSerializerSettings, the settings exposed by that
                    // property.
                    var typedBody = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
                    return new ObjectResponseResult<T>(typedBody, responseText);
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                    // The wrapped exception names the target type, for example "Could not
                    // deserialize the response body string as System.Boolean.". It keeps the raw
                    // text, so the malformed body can be inspected.
                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException(message, (int)response.StatusCode, responseText, headers, exception);
                }
            }
            else
            {
                try
                {
                    // The three readers are nested so that disposing them, in reverse order, also
                    // closes the response stream.
                    using (var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var streamReader = new System.IO.StreamReader(responseStream))
                    using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(streamReader))
                    {
                        // A new serializer is built from the same settings for each call.
                        var serializer = Newtonsoft.Json.JsonSerializer.Create(JsonSerializerSettings);
                        var typedBody = serializer.Deserialize<T>(jsonTextReader);
                        // Text is empty because the body is never held as a string on this path.
                        return new ObjectResponseResult<T>(typedBody, string.Empty);
                    }
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body stream as " + typeof(T).FullName + ".";
                    // No text is available here for the same reason, so only the status, headers
                    // and the inner JsonException describe the failure.
                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException(message, (int)response.StatusCode, string.Empty, headers, exception);
                }
            }
        }   

        /// <summary>
        /// Pairs the parsed object with the raw body text. Text is filled only when
        /// ReadResponseAsString is true, and it is empty otherwise or when there is no content.
        /// </summary>
        protected struct ObjectResponseResult<T>
        {
            public ObjectResponseResult(T responseObject, string responseText)
            {
                this.Object = responseObject;
                this.Text = responseText;
            }

            public T Object { get; }

            public string Text { get; }
        }

        /// <summary>
        /// Formats a value for use in a URL path. Null becomes an empty string, and enums prefer an
        /// EnumMember value over the number. Bools are lowercase, byte arrays are Base64, arrays
        /// are comma-joined element by element, and everything else goes through Convert.ToString
        /// with the given culture.
        /// </summary>
        private string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value == null)
            {
                // A null value produces an empty segment rather than an exception.
                return "";
            }

            if (value is System.Enum)
            {
                // GetName returns null for values with no defined member, such as combined flags
                // or out-of-range numbers. Those skip this block and fall through to the final
                // Convert.ToString.
                var name = System.Enum.GetName(value.GetType(), value);
                if (name != null)
                {
                    var field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
                    if (field != null)
                    {
                        // An EnumMember attribute with a Value wins. An attribute whose Value is
                        // null falls back to the member name.
                        var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute)) as System.Runtime.Serialization.EnumMemberAttribute;
                        if (attribute != null)
                        {
                            return attribute.Value != null ? attribute.Value : name;
                        }
                    }

                    // Without the attribute, the result is the underlying number, not the name.
                    // For example, a member whose value is 2 becomes "2".
                    var converted = System.Convert.ToString(System.Convert.ChangeType(value, System.Enum.GetUnderlyingType(value.GetType()), cultureInfo));
                    return converted == null ? string.Empty : converted;
                }
            }
            else if (value is bool)
            {
                // Convert yields "True" and "False", which are lowercased to "true" and "false".
                return System.Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
            }
            else if (value is byte[])
            {
                // Byte arrays become Base64, for example bytes 1, 2, 3 give "AQID".
                return System.Convert.ToBase64String((byte[])value);
            }
            else if (value is string[])
            {
                // String arrays are joined with commas, for example "a" and "b" give "a,b".
                return string.Join(",", (string[])value);
            }
            else if (value.GetType().IsArray)
            {
                // Other arrays are converted element by element through this same method and then
                // comma-joined. For example, an int array 1, 2 gives "1,2", and a bool array true,
                // false gives "true,false".
                var valueArray = (System.Array)value;
                var valueTextArray = new string[valueArray.Length];
                for (var i = 0; i < valueArray.Length; i++)
                {
                    valueTextArray[i] = ConvertToString(valueArray.GetValue(i), cultureInfo);
                }
                return string.Join(",", valueTextArray);
            }

            // This is the remaining case. With the invariant culture, a Guid gives its hyphenated
            // form, a long 12345 gives "12345", and a decimal 1.5 gives "1.5" where a German
            // culture would give "1,5".
            var result = System.Convert.ToString(value, cultureInfo);
            return result == null ? "" : result;
        }

        /// <summary>
        /// As a partial void method, calls to this hook have no effect unless an implementing
        /// declaration supplies a body. It is invoked after RequestUri is set and before sending.
        /// </summary>
        partial void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, string url);

        /// <summary>
        /// This partial hook is invoked after the response headers are collected and before the
        /// status code is mapped. Like PrepareRequest, calls to it do nothing without an
        /// implementing declaration.
        /// </summary>
        partial void ProcessResponse(System.Net.Http.HttpClient client, System.Net.Http.HttpResponseMessage response);
    }
}
