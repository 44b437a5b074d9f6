/*
 * Fetches expert review and checkout information from billing endpoints and turns each HTTP
 * response into a typed result or an exception. The two request methods here each build a relative
 * URL in a StringBuilder, hand the request and builder to PrepareRequest, send a GET that accepts
 * text/plain, and merge response and content headers into one dictionary that is attached to any
 * thrown ApiException. A 200 body is deserialized through ReadObjectResponseAsync, listed error
 * codes are deserialized as ErrorModel and thrown as ApiException<ErrorModel>, and any other code
 * is thrown with the raw body text. The overloads without a token use the token of the shared
 * _cancellationTokenSource field.
 */
namespace DorvoVan.UI.API.Clients.BillingService
{
    #pragma warning disable // Disable all warnings

    public partial class BillingServiceClient : System.IDisposable
    {
        #pragma warning disable 8603 // Possible null reference return.

        /// <summary>
        /// Sends GET billing/expert-review-info and returns the deserialized ExpertReviewInfo on
        /// 200. A 200 with a body that deserializes to null, a 400 or 500, and any other status all
        /// end in an ApiException, so the method never returns null. Unlike GetCheckoutInfoAsync,
        /// it has no 401 or 403 branch, so those codes fall through to the generic
        /// unexpected-status exception.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<ExpertReviewInfo> GetExpertReviewInfoAsync(
            System.Threading.CancellationToken cancellationToken
        )
        {
            // The path is relative, so it only resolves if the HttpClient has a BaseAddress or
            // PrepareRequest supplies the rest.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/expert-review-info");

            // The flag stays false, so the finally block never disposes the shared _httpClient.
            // Its lifetime belongs to the owner of the client instance, not to this call.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The using block disposes the request message once the response has been handled
                // or an exception has left the block.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The server is asked for text/plain. ReadObjectResponseAsync still has to be
                    // able to deserialize whatever body comes back as the requested type.
                    request_.Headers.Accept.Add(
                        System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // PrepareRequest runs before the builder is turned into a string. Anything it
                    // appends to or changes in urlBuilder_ therefore ends up in the request URI.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative path built above. HttpClient then
                    // resolves a relative URI against its BaseAddress when sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead makes SendAsync return as soon as the headers arrive,
                    // leaving the body unread on the connection. That is why the response must be
                    // disposed in the finally below, after the body has been consumed.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers, such as Content-Type, are merged
                        // into one lookup. On a duplicate key, the content header value overwrites
                        // the response header value.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The code is compared as an int, so only exact matches count. For
                        // example, a 204 reaches the final else branch and throws, even though it
                        // is a success code.
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // Deserializes the body into ExpertReviewInfo. The wrapper also
                            // carries the raw Text, which is passed into the exception when the
                            // object is null.
                            var objectResponse_ = await ReadObjectResponseAsync<ExpertReviewInfo>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // No content is ever set on this GET request, so the last
                                // argument, the request body text, evaluates to null.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // On 400, the body is read as an ErrorModel. If it parses, it is
                            // thrown as ApiException<ErrorModel>, so callers can catch that type
                            // and inspect the server's error details. If it does not parse, a
                            // plain ApiException is thrown instead.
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
                            // The 500 branch handles the body the same way as the 400 branch. Only
                            // the exception message differs.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // For any status without its own branch, the body is read as plain
                            // text without deserializing, or left null when there is no content.
                            // The status number is placed in the message, for example "(404)".
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is never cleared, so the response is disposed on every
                        // path, including the throws above.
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
        /// Gets checkout info for a user, for either the indicated year or the current year by default.
        /// </summary>
        /// <remarks>
        /// This returns purchasing options (maybe) and given the parameters they can provide. For instance, if you give a current tier
        /// and a tax calculation is currently in progress this method will return CheckoutInfoStatus.CantUpgradeUntilCalculationIsComplete.
        /// 
        /// If no selected tier is given it will assume that the selected tier is None.
        /// 
        /// Note that the current user has to be allowed to view the information. I.e., if a workspace user tries to load some other user's
        /// checkout data, they will be denied.
        /// </remarks>
        /// <returns>The checkout data.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<CheckoutInfoModel> GetCheckoutInfoAsync(
            string userId,
            int? year
        ) 
        {
            // Uses the token of the shared _cancellationTokenSource field. Cancelling that source
            // cancels every pending call that was started through a token-less overload.
            return GetCheckoutInfoAsync(userId, year, _cancellationTokenSource.Token);
        }
    
        /// <summary>
        /// Gets checkout info for a user, for either the indicated year or the current year by default.
        /// </summary>
        /// <remarks>
        /// This returns purchasing options (maybe) and given the parameters they can provide. For instance, if you give a current tier
        /// and a tax calculation is currently in progress this method will return CheckoutInfoStatus.CantUpgradeUntilCalculationIsComplete.
        /// 
        /// If no selected tier is given it will assume that the selected tier is None.
        /// 
        /// Note that the current user has to be allowed to view the information. I.e., if a workspace user tries to load some other user's
        /// checkout data, they will be denied.
        /// </remarks>
        /// <returns>The checkout data.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<CheckoutInfoModel> GetCheckoutInfoAsync(
            string userId,
            int? year,
            System.Threading.CancellationToken cancellationToken
        )
        {
    
            // userId is a path segment, so null is rejected before any URL is built. An empty
            // string is not rejected and would give the path billing/user//checkout-info.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
    
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/user/");
            // The converted id is escaped with Uri.EscapeDataString, so reserved characters cannot
            // change the route. For example, "a/b" becomes "a%2Fb" and stays a single path
            // segment.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/checkout-info");
            // A '?' is always appended. Each query parameter is then added with a trailing '&',
            // and the last character is trimmed afterwards.
            urlBuilder_.Append('?');
            // A null year adds no parameter. The server then chooses the year, which the summary
            // describes as the current year.
            if (year != null)
            {
                // Appends "year=<value>&", with both the name and the converted value escaped. For
                // example, year 2023 gives "year=2023&".
                urlBuilder_.Append(System.Uri.EscapeDataString("year")).Append('=').Append(System.Uri.EscapeDataString(ConvertToString(year, System.Globalization.CultureInfo.InvariantCulture))).Append('&');
            }
            // Drops the last character, whichever separator it is. With year 2023:
            // "…/checkout-info?year=2023&" becomes "…/checkout-info?year=2023". With no year:
            // "…/checkout-info?" becomes "…/checkout-info".
            urlBuilder_.Length--;
    
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
    
                    PrepareRequest(client_, request_, urlBuilder_);
    
                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
    
                    // The request pipeline from here on matches GetExpertReviewInfoAsync. Only the
                    // deserialized type and the extra 401 and 403 branches differ.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Content headers overwrite response headers with the same name, so the
                        // merged dictionary holds one entry per key.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }
    
                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            // Only a 200 whose body deserializes to a non-null CheckoutInfoModel
                            // is returned. A null result becomes an ApiException that carries the
                            // raw response text.
                            var objectResponse_ = await ReadObjectResponseAsync<CheckoutInfoModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // 400 and 500 are both turned into ApiException<ErrorModel> when the
                            // body parses. They differ only in the message, "Bad Request" or
                            // "Server Error".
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
                            // A 401 is thrown as "Unauthorized" with the parsed ErrorModel, so
                            // callers can tell a missing login apart from other failures by the
                            // status code.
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
                            // A 403 is thrown as "Forbidden". Per the remarks, this covers a user
                            // who asks for another user's checkout data without permission.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any status not listed above, such as 404, is thrown with the raw
                            // body text, or null when there is no content, instead of a parsed
                            // ErrorModel.
                            var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // The response is disposed on every path, so the connection held open by
                        // ResponseHeadersRead is released whether the method returns or throws.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is false, so the shared _httpClient stays open for later calls on
                // this instance.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    
        /// <summary>
        /// Gets checkout data for a user, including available tier options and optionally calculates pricing for selected items.
        /// </summary>
        /// <remarks>
        /// If a year is not given, the current year is assumed by default.
        /// 
        /// Calculation parameters (SelectedReportTierId, DiscountCode, IncludeExpertReview, SelectedBundleReportTierId) are optional.
        /// 
        /// When calculation parameters are provided, the CurrentCheckoutCalculation in the model will be populated with the calculated pricing.
        /// When not provided, only the tier options will be returned without any pricing calculations.
        /// 
        /// Calculating a checkout without a selected tier will result in a non-sensical price of $0.00$. It's recommended to provide a selected tier when calculating.
        /// </remarks>
        /// <returns>The checkout data.</returns>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<CheckoutPaymentModel> CalculateCheckoutAsync(
            string userId,
            int? year,
            string selectedReportTierId,
            string discountCode,
            bool? includeExpertReview,
            string selectedBundleReportTierId
        ) 
        {
            // Forwards all six arguments unchanged to the overload that takes a cancellation
            // token, supplying the token of the shared _cancellationTokenSource. Any checks on the
            // arguments and how the URL is built are left to that overload.
            return CalculateCheckoutAsync(userId, year, selectedReportTierId, discountCode, includeExpertReview, selectedBundleReportTierId, _cancellationTokenSource.Token);
        }
    }
}

#pragma warning restore  1591
