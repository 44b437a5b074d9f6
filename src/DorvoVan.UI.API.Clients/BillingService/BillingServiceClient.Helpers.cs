/*
 * Posts a referral invite for one user and turns the HTTP reply into a boolean or a thrown
 * exception, backed by shared helpers for cancellation, disposal, reading responses and formatting
 * URL values. SendReferralEmailAsync builds a relative path from the escaped userId and serializes
 * the body with _settings.Value. It lets PrepareRequest adjust the request and URL builder, sends
 * the request, and merges the response and content headers before branching on the status code.
 * Status 200 reads a bool through ReadObjectResponseAsync. Statuses 400, 401, 403 and 500 read an
 * ErrorModel and throw, and any other status throws with the raw body text.
 */
namespace DorvoVan.UI.API.Clients.BillingService {
  public partial class BillingServiceClient : System.IDisposable
  {
    /// <summary>
    /// Returns a value only on status 200; every other path ends in an exception. A null userId
    /// throws ArgumentNullException, but a null body is still serialized and sent.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> SendReferralEmailAsync(string userId, SendReferralEmailCommand body, System.Threading.CancellationToken cancellationToken)
    {
      if (userId == null)
        throw new System.ArgumentNullException("userId");

      var urlBuilder_ = new System.Text.StringBuilder();
      urlBuilder_.Append("billing/promoters/");
      // The id is escaped so it stays one path segment, e.g. "a/b c" becomes "a%2Fb%20c" and
      // cannot add path levels.
      urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(userId, System.Globalization.CultureInfo.InvariantCulture)));
      urlBuilder_.Append("/invite");

      // disposeClient_ stays false, so the finally block leaves the shared _httpClient open; only
      // Dispose releases it.
      var client_ = _httpClient;
      var disposeClient_ = false;
      try
      {
        using (var request_ = new System.Net.Http.HttpRequestMessage())
        {
          var content_ = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value));
          content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
          request_.Content = content_;
          request_.Method = new System.Net.Http.HttpMethod("POST");
          request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));
          
          // PrepareRequest receives the builder before it is turned into a string, so any change
          // it makes to urlBuilder_ ends up in the request URI.
          PrepareRequest(client_, request_, urlBuilder_);

        var url_ = urlBuilder_.ToString();
        // A relative path such as "billing/promoters/42/invite" is resolved by HttpClient against
        // its BaseAddress.
        request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

          // ResponseHeadersRead returns once headers arrive, so the body is still unread here. The
          // response must stay open until ReadObjectResponseAsync has consumed it, which is why
          // disposal waits for the finally block below.
          var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
          var disposeResponse_ = true;
          try
          {
            // Content headers are copied over the response headers, and a content header replaces
            // any entry with the same key.
            var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
            if (response_.Content != null && response_.Content.Headers != null)
            {
              foreach (var item_ in response_.Content.Headers)
                headers_[item_.Key] = item_.Value;
            }

            // The numeric code is compared as text, e.g. 404 becomes "404", matches no branch and
            // reaches the final else.
            var status_ = ((int)response_.StatusCode).ToString();
            if (status_ == "200") 
            {
              var objectResponse_ = await ReadObjectResponseAsync<bool>(response_, headers_, cancellationToken).ConfigureAwait(false);
              if (objectResponse_.Object == null)
              {
                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, (System.Exception)null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
              }
              // A response without a content object comes back from ReadObjectResponseAsync as
              // default(bool), so this returns false.
              return objectResponse_.Object;
            }
            else
            if (status_ == "400") 
            {
              // If the error body deserializes to null, a plain ApiException is thrown instead of
              // ApiException<ErrorModel>. A catch for the typed exception alone would miss that
              // case.
              var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
              if (objectResponse_.Object == null)
              {
                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, (System.Exception)null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
              }
              // The typed exception carries the parsed ErrorModel, the response text, the headers,
              // the request URI and the request body string. The response text is empty unless
              // ReadResponseAsString is set.
              throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
            }
            else
            if (status_ == "500") 
            {
              var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
              if (objectResponse_.Object == null)
              {
                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, (System.Exception)null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
              }
              throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
            }
            else
            if (status_ == "401") 
            {
              var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
              if (objectResponse_.Object == null)
              {
                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, (System.Exception)null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
              }
              throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
            }
            else
            if (status_ == "403") 
            {
              var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
              if (objectResponse_.Object == null)
              {
                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", (int)response_.StatusCode, objectResponse_.Text, headers_, (System.Exception)null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
              }
              throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", (int)response_.StatusCode, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
            }
            else
            {
              // Unexpected statuses read the body straight as text without deserializing, so the
              // text reaches the exception even when ReadResponseAsString is false.
              var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + (int)response_.StatusCode + ").", (int)response_.StatusCode, responseData_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is System.Net.Http.StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
            }
          }
          finally
          {
            // disposeResponse_ is never cleared, so the response is disposed whether the branch
            // above returns or throws.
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
        /// Cancels the current source, then replaces it so later callers get a fresh token that is
        /// not cancelled. The send method in this file uses only the caller's token.
        /// </summary>
        public void CancelPendingRequests()
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
        }

        /// <summary>
        /// Cancels the source and any requests in flight, then disposes the HttpClient. After this,
        /// further sends on the same instance throw ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource?.Cancel();
            _httpClient?.CancelPendingRequests();
            _httpClient?.Dispose();
        }

        /// <summary>
        /// Pairs the deserialized value with the raw body text. Text is empty when the body was
        /// streamed rather than buffered.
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
        /// With the default false, bodies are deserialized from the stream and no text is kept, so
        /// error exceptions carry an empty response string. Setting it true buffers the whole body
        /// first so its text is kept.
        /// </summary>
        public bool ReadResponseAsString { get; set; } = false;

        protected virtual async System.Threading.Tasks.Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(System.Net.Http.HttpResponseMessage response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Threading.CancellationToken cancellationToken)
        {
            // A missing response or content yields (default(T), ""), i.e. false for bool or null
            // for ErrorModel. A null ErrorModel then leads the caller to throw "Response was
            // null".
            if (response == null || response.Content == null)
            {
                return new ObjectResponseResult<T>(default(T), string.Empty);
            }

            if (ReadResponseAsString)
            {
                var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    // The whole buffered string is parsed with JsonSerializerSettings, and the
                    // same text is returned alongside the result.
                    var typedBody = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);
                    return new ObjectResponseResult<T>(typedBody, responseText);
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
                    // A parse failure is rethrown as ApiException holding the full response text,
                    // the headers and the original JsonException as its inner exception.
                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException(message, (int)response.StatusCode, responseText, headers, exception);
                }
            }
            else
            {
                try
                {
                    using (var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var streamReader = new System.IO.StreamReader(responseStream))
                    using (var jsonTextReader = new Newtonsoft.Json.JsonTextReader(streamReader))
                    {
                        var serializer = Newtonsoft.Json.JsonSerializer.Create(JsonSerializerSettings);
                        // Parsing straight from the stream avoids holding the body as one string.
                        // The using blocks close the reader and stream once the result is built.
                        var typedBody = serializer.Deserialize<T>(jsonTextReader);
                        return new ObjectResponseResult<T>(typedBody, string.Empty);
                    }
                }
                catch (Newtonsoft.Json.JsonException exception)
                {
                    var message = "Could not deserialize the response body stream as " + typeof(T).FullName + ".";
                    // In stream mode no text was read, so the exception gets an empty response
                    // string along with the JsonException.
                    throw new DorvoVan.UI.API.Clients.Exceptions.ApiException(message, (int)response.StatusCode, string.Empty, headers, exception);
                }
            }
        }

        /// <summary>
        /// Formats values for use in URLs: null becomes "", bool becomes lowercase, byte[] becomes
        /// Base64, and arrays are joined with commas. Enums use their EnumMember value when present
        /// and their numeric value otherwise. An enum value with no defined name, e.g. (E)99, skips
        /// the enum branch and reaches the general fallback, giving "99".
        /// </summary>
        private string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return "";
            }

            if (value is System.Enum)
            {
                var name = System.Enum.GetName(value.GetType(), value);
                if (name != null)
                {
                    var field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
                    if (field != null)
                    {
                        var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute)) as System.Runtime.Serialization.EnumMemberAttribute;
                        if (attribute != null)
                        {
                            // If an EnumMember attribute exists but has no Value, the member name
                            // is used instead.
                            return attribute.Value != null ? attribute.Value : name;
                        }
                    }

                    // Without an attribute the underlying number is used, e.g. a member Active = 3
                    // yields "3", not "Active".
                    var converted = System.Convert.ToString(System.Convert.ChangeType(value, System.Enum.GetUnderlyingType(value.GetType()), cultureInfo));
                    return converted == null ? string.Empty : converted;
                }
            }
            else if (value is bool)
            {
                // Convert.ToString gives "True" or "False"; lowering gives "true" or "false".
                return System.Convert.ToString((bool)value, cultureInfo).ToLowerInvariant();
            }
            else if (value is byte[])
            {
                return System.Convert.ToBase64String((byte[])value);
            }
            else if (value is string[])
            {
                // Elements are joined as they are, e.g. {"a","b"} gives "a,b"; commas inside an
                // element are not escaped.
                return string.Join(",", (string[])value);
            }
            else if (value.GetType().IsArray)
            {
                var valueArray = (System.Array)value;
                var valueTextArray = new string[valueArray.Length];
                for (var i = 0; i < valueArray.Length; i++)
                {
                    // Each element is formatted recursively by these same rules, e.g. int[]{1,2}
                    // gives "1,2", and nested arrays are flattened into one comma list.
                    valueTextArray[i] = ConvertToString(valueArray.GetValue(i), cultureInfo);
                }
                return string.Join(",", valueTextArray);
            }

            // Everything else uses the given culture; with the invariant culture the caller
            // passes, 1.5 becomes "1.5".
            var result = System.Convert.ToString(value, cultureInfo);
            return result == null ? "" : result;
        }
  }

}

#pragma warning restore  1591
