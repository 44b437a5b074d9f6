/*
 * Provides client calls for the billing checkout endpoints. One call calculates a user's checkout
 * price from optional query filters, one fetches an expert-review checkout, and one shortcut
 * forwards a payment-completion command. Each request method builds a relative URL in a
 * StringBuilder and passes it to PrepareRequest before turning it into a Uri. It then sends a GET
 * through the shared _httpClient and maps the status code to a result or an exception. A 200 is
 * read as CheckoutPaymentModel; 400, 500, 401 and 403 are read as ErrorModel and thrown as
 * ApiException<ErrorModel>; any other status becomes ApiException holding the raw body text.
 */
namespace DorvoVan.UI.API.Clients.BillingService
{
    #pragma warning disable 8073, 3016, 8603

    public partial class BillingServiceClient
    {
        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<CheckoutPaymentModel> CalculateCheckoutAsync(string userId, int? year, string selectedReportTierId, string discountCode, bool? includeExpertReview, string selectedBundleReportTierId, System.Threading.CancellationToken cancellationToken)
        {
            // userId is the only required argument because it fills a path segment. Null fails
            // here, before any URL or request is built; the other arguments are all optional query
            // values.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
            
            // The URL starts relative ("billing/user/..."), so the final Uri is created as
            // RelativeOrAbsolute and relies on the HttpClient's base address, or on
            // PrepareRequest, to make it sendable.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/user/");
            // EscapeDataString also escapes '/', so a userId such as "a/b" becomes "a%2Fb" and
            // stays a single path segment instead of changing the route.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture))).Append("/calculate-checkout");
            // '?' is always appended, and every query pair below ends with '&'. The trailing
            // character is trimmed once afterwards rather than deciding separators pair by pair.
            urlBuilder_.Append('?');
            // A null argument leaves its key out of the query entirely; the server never sees an
            // empty "year=" pair. Values go through ConvertToString with the invariant culture so
            // the format does not depend on the machine's locale.
            if (year != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("year")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(year, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Same pattern as year. Both the key and the value are escaped, so ids containing '&',
            // '=' or spaces cannot break the query string.
            if (selectedReportTierId != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("selectedReportTierId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(selectedReportTierId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // The discount code is user-entered text, so escaping matters most here. A code
            // containing '&' is sent as "%26" and stays one value.
            if (discountCode != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("discountCode")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(discountCode, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // The nullable bool gives three states: null omits the key, and only an explicit true
            // or false is sent, with its text form set by ConvertToString.
            if (includeExpertReview != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("includeExpertReview")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(includeExpertReview, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            if (selectedBundleReportTierId != null)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString("selectedBundleReportTierId")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(selectedBundleReportTierId, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character, which is always either the lone '?' or a trailing '&'.
            // With only selectedReportTierId "t1",
            // "...calculate-checkout?selectedReportTierId=t1&" becomes
            // "...?selectedReportTierId=t1". With no optional values, "...calculate-checkout?"
            // becomes "...calculate-checkout".
            urlBuilder_.Length--;
            
            // The client is the shared instance owned by this class. disposeClient_ stays false,
            // so the finally block at the end leaves it alive for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request lives until the status handling ends. Every exception below reads
                // request_.RequestUri and request_.Headers before the using block disposes it.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The Accept header asks for text/plain. Deserialization of the body is left
                    // to ReadObjectResponseAsync regardless of the media type returned.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest gets the builder before ToString runs on the next line, so
                    // any change it makes to the URL is included. Converting the URL first would
                    // make such changes silently ignored.
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // ResponseHeadersRead returns once headers arrive, and the body is streamed
                    // later by ReadObjectResponseAsync or ReadAsStringAsync. For this reason the
                    // response must not be disposed until the branch below has finished reading
                    // it.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary for
                        // the exceptions. A content header with the same key overwrites the
                        // response header entry.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
                        
                        // Comparing the int value instead of the HttpStatusCode enum lets any
                        // numeric code reach the fallback branch, including codes the enum does
                        // not name.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // ReadObjectResponseAsync returns both the parsed Object and the raw
                            // Text. The Text is kept so a null or unexpected payload can still be
                            // reported with what the server actually sent.
                            var objectResponse_ = await ReadObjectResponseAsync<CheckoutPaymentModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // A 200 with a null payload is treated as an error, so callers
                                // never receive null from this method. The request body is
                                // attached only when it is StringContent; this GET sets no
                                // content, so that argument is default.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // For 400 the body is expected to be an ErrorModel. A missing one is
                            // reported as a plain ApiException, while a parsed one is thrown as
                            // ApiException<ErrorModel> so callers can read the server's error
                            // details.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            // This is thrown even after a successful parse: error statuses never
                            // return normally, and only the message text differs between the 400,
                            // 500, 401 and 403 branches.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        if (status_ == 500)
                        {
                            // 500 follows the 400 pattern, but its message is "Server Error".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 follows the 400 pattern, so an authentication failure still
                            // carries its ErrorModel when the server supplies one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        if (status_ == 403)
                        {
                            // 403 follows the 400 pattern, with "Forbidden" as the message.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        {
                            // Any other status, for example 404, skips deserialization. The raw
                            // body becomes the exception's response text and the code is embedded
                            // in the message, as in "(404)".
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared in this method, so the response is
                        // always disposed, including when one of the branches above throws.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is false here, so the shared _httpClient is never disposed by
                // this call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<CheckoutPaymentModel> ExpertReviewCheckoutAsync(string userId)
        {
            // Uses the token of the class's _cancellationTokenSource, so cancelling that source
            // also cancels calls started through this overload.
            return ExpertReviewCheckoutAsync(userId, _cancellationTokenSource.Token);
        }

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<CheckoutPaymentModel> ExpertReviewCheckoutAsync(string userId, System.Threading.CancellationToken cancellationToken)
        {
            // As with the checkout calculation, a null userId fails before any request is built.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
            
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/user/");
            // There are no query parameters, so no '?' is added and, unlike
            // CalculateCheckoutAsync, no trailing character needs trimming.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture))).Append("/expert-review-checkout");
            
            // The same shared-client rule applies: disposeClient_ stays false, so the client
            // outlives this call.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // PrepareRequest again runs before the URL is converted to a string, so its
                    // edits to the builder take effect.
                    PrepareRequest(client_, request_, urlBuilder_);
                    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    
                    // Headers-only completion means the body is read lazily inside the try block
                    // below, which disposes the response afterwards.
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
                        
                        // The status mapping below matches CalculateCheckoutAsync: 200 returns a
                        // non-null CheckoutPaymentModel, and 400, 500, 401 and 403 throw
                        // ApiException<ErrorModel> or a plain ApiException when the error body is
                        // null.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<CheckoutPaymentModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 without a parsable payload throws, so this method likewise
                            // never returns null.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers,
                                    request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                        else
                        {
                            // An unexpected status is surfaced with the raw body text rather than
                            // being parsed, since no model is defined for it.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers,
                                request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false) : default);
                        }
                    }
                    finally
                    {
                        // Always true here, so the response is released on every path, whether a
                        // value is returned or an exception is thrown.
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

        /// <returns>OK</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task CompletePaymentAsync(string userId, CompletePaymentCommand body)
        {
            // Forwards userId and body unchanged together with the shared source's token. Any
            // argument checks happen in the overload that takes a CancellationToken, not here.
            return CompletePaymentAsync(userId, body, _cancellationTokenSource.Token);
        }
    }

    #pragma warning restore  8073, 3016, 8603
}
