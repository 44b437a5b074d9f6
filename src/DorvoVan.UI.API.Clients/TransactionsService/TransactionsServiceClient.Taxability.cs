/*
 * Both taxability calls send a PATCH with a JSON body to a path built from the ids, under a shared
 * client held by the class. Each call serializes the command with the class's shared settings and
 * passes the request through PrepareRequest before the URL is fixed. It then sends the request and
 * folds the response and content headers into one dictionary. The status code picks the outcome:
 * 200 returns (with a parsed Transaction for the taxability call), while 400, 401, 403 and 500 are
 * parsed as ErrorModel and thrown as ApiException<ErrorModel>. Any other status is thrown as a
 * plain ApiException carrying the raw body text. The overloads without a token forward to the
 * token versions using the instance's own cancellation source.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

#nullable enable

namespace DorvoVan.UI.API.Clients.TransactionsService 
{
	#pragma warning disable  // Disable all warnings

	/// <summary>Transactions Service API</summary>
	public partial class TransactionsServiceClient : IDisposable 
	{
        /// <summary>Bulk update Historical Prices</summary>
        /// <param name="individualId"></param>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async Task BulkUpdateTransactionsHistoricalPricesAsync(System.Guid individualId, BulkUpdateHistoricalPricesCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // Builds the relative path
            // "individuals/{individualId}/transactions/bulk-historical-prices"; the id is turned
            // to text with the invariant culture and then escaped, so any reserved characters in
            // its text cannot break the path.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions/bulk-historical-prices");

            // The client is the instance's shared _httpClient; disposeClient_ stays false on this
            // path, so the finally block leaves the client open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request is disposed when this block ends, which also disposes its content;
                // every exception below reads the request body before leaving the block.
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // A null body serializes to the JSON literal null and is still sent.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    // The verb is PATCH; the command in the body describes the change to apply for
                    // this individual.
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");

                    // PrepareRequest receives the builder before ToString runs, so anything it
                    // appends to or changes in urlBuilder_ ends up in the final URL.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute lets the relative path be resolved by HttpClient against
                    // its BaseAddress; because the path has no leading slash it is appended to the
                    // base path instead of replacing it.
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead returns as soon as headers arrive and leaves the body
                    // unread on the connection, which is why the response must stay undisposed
                    // until the branches below have read what they need.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Response and content headers are merged into one dictionary; a name
                        // present in both ends with the content header's values, because the
                        // indexer assignment below overwrites.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // Status is compared as a plain int so exact codes can be matched; for
                        // example a 204 matches no branch and reaches the final else, which throws
                        // even though it is a success code.
                        var status_ = (int)response_.StatusCode;

                        // Only 200 counts as success, and its body is never read; the finally
                        // block disposes the response with any body unread.
                        if (status_ == 200)
                        {
                            return;
                        }
                        else
                        if (status_ == 400)
                        {
                            // ReadObjectResponseAsync returns both the parsed object and the raw
                            // text, so the exception keeps the original text even when parsing
                            // gives an object.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                // An empty or unparsable error body leaves Object null; the plain
                                // ApiException is thrown instead so callers still get the status,
                                // raw text, headers, request URI, request headers and, when the
                                // content is a StringContent, the sent JSON.
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception carries the parsed ErrorModel so callers can
                            // read the server's error details without parsing the text again.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // A 500 is handled the same way as 400, only the message differs, so
                            // both paths depend on the server returning an ErrorModel body.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 follows the same two-step throw: plain ApiException when no
                            // ErrorModel can be read, typed exception otherwise.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // 403 also expects an ErrorModel body; with none, the caller receives
                            // the plain exception, not the typed one.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // For unlisted codes the body is read as a string, or left null when
                            // there is no content, so a status such as 404 or 502 still reports
                            // what the server sent.
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // The message embeds the numeric status, e.g. a 502 gives "The HTTP
                            // status code of the response was not expected (502)."
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // disposeResponse_ is set to true right after sending and never cleared,
                        // so the response is disposed on every path, including after each throw
                        // above.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // With disposeClient_ false the shared client outlives this call; flipping it
                // would close the client for every other method using _httpClient.
                if (disposeClient_)
                    client_.Dispose();
            }
        }


        /// <summary>Update Transaction Taxability</summary>
        /// <param name="individualId"></param>
        /// <param name="transactionId"></param>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual System.Threading.Tasks.Task<Transaction> UpdateTransactionTaxabilityAsync(System.Guid individualId, long transactionId, UpdateTransactionTaxabilityCommand body)
        {
            // Forwards to the token overload with the instance's _cancellationTokenSource token,
            // so cancelling that source cancels every call started through the overloads that use
            // it.
            return UpdateTransactionTaxabilityAsync(individualId, transactionId, body, _cancellationTokenSource.Token);
        }

        /// <summary>Update Transaction Taxability</summary>
        /// <param name="individualId"></param>
        /// <param name="transactionId"></param>
        /// <exception cref="DorvoVan.UI.API.Clients.Exceptions.ApiException">A server side error occurred.</exception>
        public virtual async Task<Transaction> UpdateTransactionTaxabilityAsync(System.Guid individualId, long transactionId, UpdateTransactionTaxabilityCommand body, System.Threading.CancellationToken cancellationToken)
        {
            // For transactionId 42 the path becomes
            // "individuals/{individualId}/transactions/42/taxability-override"; the long is
            // written with the invariant culture, so no group separators appear, and digits pass
            // through escaping unchanged.
            var urlBuilder_ = new System.Text.StringBuilder();
            urlBuilder_.Append("individuals/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(individualId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/transactions/");
            urlBuilder_.Append(System.Uri.EscapeDataString(ConvertToString(transactionId, System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/taxability-override");

            // Same ownership rule as the bulk call: the shared client is borrowed and not disposed
            // here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    // The command is serialized with the same shared settings as the bulk call, so
                    // both bodies follow one naming and formatting convention.
                    var json_ = Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings.Value);
                    var content_ = new System.Net.Http.StringContent(json_);
                    content_.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json");
                    request_.Content = content_;
                    request_.Method = new System.Net.Http.HttpMethod("PATCH");
                    // This call adds an Accept header of text/plain; the bulk historical-prices
                    // call sends no Accept header at all.
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("text/plain"));

                    // As above, PrepareRequest can still change the URL because it runs before
                    // urlBuilder_ is turned into a string.
                    PrepareRequest(client_, request_, urlBuilder_);

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion means the Transaction body is streamed and parsed in
                    // the 200 branch while the response is still open.
                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // The merged header dictionary is passed both to ReadObjectResponseAsync
                        // and to every exception, so callers see the same header set on success
                        // and on failure.
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;

                        // A 200 is the only status that yields a result; other 2xx codes fall into
                        // the final else and throw.
                        if (status_ == 200)
                        {
                            // The successful body is parsed into a Transaction by
                            // ReadObjectResponseAsync.
                            var objectResponse_ = await ReadObjectResponseAsync<Transaction>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // A 200 whose body parses to null, for example the JSON literal null,
                            // is treated as an error, so a returned Transaction is never null.
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // Returning here still runs the finally block, so the response is
                            // disposed after the object has been read.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 400)
                        {
                            // Error bodies are parsed as ErrorModel regardless of the Accept
                            // header sent, so a non-JSON error body leaves Object null and leads
                            // to the plain exception.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            // The typed exception keeps both the parsed ErrorModel and the raw
                            // text.
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Bad Request", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 500)
                        {
                            // Server errors use the same ErrorModel handling as 400, with the
                            // message "Server Error".
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Server Error", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 401)
                        {
                            // An unauthorized reply is thrown as ApiException<ErrorModel> when its
                            // body parses, otherwise as the plain ApiException.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Unauthorized", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // A forbidden reply follows the same rule, so callers should catch the
                            // base ApiException to cover both forms.
                            var objectResponse_ = await ReadObjectResponseAsync<ErrorModel>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                            }
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException<ErrorModel>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                        else
                        {
                            // Unexpected codes carry the raw body text, or null when the response
                            // has no content.
                            var responseText_ = ( response_.Content == null ) ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            throw new DorvoVan.UI.API.Clients.Exceptions.ApiException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null, request_.RequestUri, request_.Headers, request_.Content is StringContent ? await request_.Content.ReadAsStringAsync().ConfigureAwait(false) : null);
                        }
                    }
                    finally
                    {
                        // Disposing here releases the streamed body whether the method returned a
                        // Transaction or threw.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is left open because disposeClient_ is false.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>Delete transactions for an individual.</summary>
        /// <param name="individualId"></param>
        public virtual System.Threading.Tasks.Task DeleteTransactionsAsync(System.Guid individualId)
        {
            // Uses the instance-wide cancellation token, so this delete can only be cancelled
            // through _cancellationTokenSource, not by a token the caller passes.
            return DeleteTransactionsAsync(individualId, _cancellationTokenSource.Token);
        }
	}
}
