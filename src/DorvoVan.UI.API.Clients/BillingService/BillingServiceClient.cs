/*
 * Wraps a billing HTTP API in typed async calls. Each call builds a relative path, sends a GET
 * through an injected HttpClient, and turns the reply into either a result object or an exception.
 * Each public call has a short overload that passes the instance's own cancellation token to the
 * overload that does the work. That overload escapes the user id into the path and lets
 * PrepareRequest prefix it. It then sends the request, merges response and content headers into
 * one dictionary, and branches on the status code. Bodies are read through
 * ReadObjectResponseAsync, whose parsed Object and raw Text are returned or packed into
 * ApiException.
 */
using Exceptions = DorvoVan.UI.API.Clients.Exceptions;

namespace DorvoVan.UI.API.Clients.BillingService
{
	[global::System.CodeDom.Compiler.GeneratedCode("NSwag", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public partial class BillingServiceClient : System.IDisposable
	{
		#pragma warning disable 8603 // Possible null reference return.

		/// <summary>
		/// The caller supplies this client, and every request goes through it. Paths are built as
		/// relative URIs, so SendAsync needs a BaseAddress on this client to resolve them.
		/// </summary>
		private System.Net.Http.HttpClient _httpClient;
		/// <summary>
		/// The settings are built on the first read of JsonSerializerSettings, not in the
		/// constructor. Lazy's default thread-safety mode runs CreateSerializerSettings only once,
		/// even when several threads read at the same time.
		/// </summary>
		private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;
		/// <summary>
		/// Each instance gets one source. Its token is what every overload without a token
		/// parameter passes on, so cancelling it affects all calls made through those overloads at
		/// once.
		/// </summary>
		private System.Threading.CancellationTokenSource _cancellationTokenSource = new System.Threading.CancellationTokenSource();

		/// <summary>
		/// The constructor stores the client without a null check. A null client is not rejected
		/// here, and the first request would then throw a NullReferenceException at SendAsync.
		/// </summary>
		public BillingServiceClient(System.Net.Http.HttpClient httpClient) 
		{
			_httpClient = httpClient;
			_settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(CreateSerializerSettings);
		}

		/// <summary>
		/// Returns Json.NET's default settings unchanged, so naming, null handling and converters
		/// follow the library defaults.
		/// </summary>
		private Newtonsoft.Json.JsonSerializerSettings CreateSerializerSettings()
		{
		    var settings = new Newtonsoft.Json.JsonSerializerSettings();
			
			return settings;
		}

		/// <summary>
		/// Access goes through the Lazy, so the first read builds the settings and every later read
		/// returns that same instance.
		/// </summary>
		protected Newtonsoft.Json.JsonSerializerSettings JsonSerializerSettings { get { return _settings.Value; } }

		private void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, System.Text.StringBuilder urlBuilder)
		{
            // Inserting at index 0 puts the service segment in front of the path the caller built.
            // For example, "billing/user/42" becomes "billing-service/billing/user/42". Each
            // request makes a new StringBuilder and calls this once, so the prefix appears exactly
            // once per URL.
            urlBuilder.Insert(0, "billing-service/");
		}


        /// <param name="userId">A User's Id</param>
        /// <returns>OK</returns>
        /// <exception cref="BillingServiceClient.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<GetUserResult> GetUserAsync(string userId)
        {
            // This overload takes the token from the client's own CancellationTokenSource, which
            // CancelPendingRequests cancels and replaces.
            return GetUserAsync(userId, _cancellationTokenSource.Token);
        }

        /// <param name="userId">A User's Id</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>OK</returns>
        /// <exception cref="BillingServiceClient.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<GetUserResult> GetUserAsync(string userId, System.Threading.CancellationToken cancellationToken)
        {
            // A null id is rejected before anything is built or sent. An empty string passes this
            // check.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
            
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/user/");
            // The id is converted with the invariant culture and then percent-escaped. Characters
            // such as '/' or '?' become %2F or %3F, so they cannot add path segments or start a
            // query string.
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            
            var client_ = _httpClient;
            // disposeClient_ starts false and is never changed, so the finally block at the end
            // leaves the shared HttpClient open for later calls.
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    // The Accept header asks for text/plain. The body is still passed to
                    // ReadObjectResponseAsync to be read into the expected type.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // This call must come before ToString below, because it edits urlBuilder_ in
                    // place. Reading the URL first would send the path without the service prefix.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets the relative path through, and HttpClient combines
                    // it with its BaseAddress when sending.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead makes SendAsync return as soon as the headers arrive,
                    // leaving the body still to be read. That is why the response is disposed in
                    // the finally block, even when a branch throws. ConfigureAwait(false) keeps
                    // the continuations off the caller's synchronization context.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response headers and content headers are merged into one dictionary,
                        // which is handed to every exception. A key present in both ends with the
                        // content header's value, because the loop overwrites it.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // Only 200 counts as success, and every other status, including other 2xx
                        // codes, ends in an exception. For example, a 404 falls to the final else
                        // and throws "The HTTP status code of the response was not expected
                        // (404)." with the raw body as text.
                        if (status_ == 200)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<GetUserResult>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body reads as a null object is still treated as an
                            // error. So this method never returns a null GetUserResult to its
                            // caller.
                            if (objectResponse_.Object == null)
                            {
                                // The request is a GET whose Content is never set, so the
                                // StringContent test is false. The request-body argument of the
                                // exception is therefore null here and in every other throw of
                                // both methods.
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Statuses 400, 500, 401 and 403 share one shape. The body is read as
                            // ErrorModel and thrown inside ApiException<ErrorModel> with a fixed
                            // reason text: "Bad Request", "Server Error", "Unauthorized" or
                            // "Forbidden". If the model comes back null, a plain ApiException is
                            // thrown instead, so the typed exception always carries a non-null
                            // model.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The thrown exception keeps both the parsed ErrorModel and its raw
                            // text. Callers can therefore inspect the model or log the exact body.
                            throw new Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // No model type is declared for other codes, so the body is read as
                            // raw text. A response without content gives null text.
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is set true and never changed, so the response is
                        // released on every path: after the return on 200 as well as after each
                        // throw.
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

        /// <param name="userId">A User's Id</param>
        /// <returns>OK</returns>
        /// <exception cref="BillingServiceClient.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PurchaseModel>> GetPurchasesAsync(string userId)
        {
            // This overload uses the same instance token as GetUserAsync's short overload, so one
            // cancellation of the source stops pending calls of both.
            return GetPurchasesAsync(userId, _cancellationTokenSource.Token);
        }

        /// <param name="userId">A User's Id</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>OK</returns>
        /// <exception cref="BillingServiceClient.ApiException">A server side error occurred.</exception>
        public virtual async System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PurchaseModel>> GetPurchasesAsync(string userId, System.Threading.CancellationToken cancellationToken)
        {
            // As in GetUserAsync, a null id throws before any URL is built.
            if (userId == null)
                throw new System.ArgumentNullException("userId");
            
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("billing/user/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
            // The suffix is appended after the escaped id. For example, id "42" gives
            // "billing/user/42/purchases", and after PrepareRequest
            // "billing-service/billing/user/42/purchases". Because the id is escaped, a '/' inside
            // it cannot shift this suffix into another segment.
            urlBuilder_.Append("/purchases");
            
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
                    
                    // As above, the prefix must be inserted before the builder is turned into the
                    // URL two lines below.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // The response must be disposed, because the body is left unread once the
                    // headers arrive. The finally block below does this on every exit.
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
                            // On 200 the body is read as a collection of PurchaseModel. A non-null
                            // collection is returned even when it has no items. Only a null result
                            // throws, so callers never see a null collection from this method.
                            var objectResponse_ = await ReadObjectResponseAsync<System.Collections.Generic.ICollection<PurchaseModel>>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // The error statuses map to the same exceptions and reason texts as in
                            // GetUserAsync. A catch written for one method's ErrorModel failures
                            // works for the other.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Any status not handled above lands here with its number in the
                            // message and the raw body, or null when there is no content.
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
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
                // The injected client is not disposed, because disposeClient_ stays false. Only
                // the response and request objects are released per call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <returns>OK</returns>
        /// <exception cref="BillingServiceClient.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<ExpertReviewInfo> GetExpertReviewInfoAsync()
        {
            // This is the short form of the expert review call. Like the other short overloads, it
            // passes the instance-wide token, so it is affected by cancelling that shared source.
            return GetExpertReviewInfoAsync(_cancellationTokenSource.Token);
        }
    }
}

#pragma warning restore  8603 // Possible null reference return.
