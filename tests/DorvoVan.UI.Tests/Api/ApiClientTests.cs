/*
 * Checks the importer client against a fake HTTP handler. The handler answers every request with
 * one fixed status and JSON body, and it keeps the last request URI, so a test can check both the
 * URL the client builds and how it reads the reply. Client() puts that handler inside an
 * HttpClient whose base address already holds the "/api/" segment.
 */
using HttpStatusCode = System.Net.HttpStatusCode;
using System.Text;
using DorvoVan.UI.API.Clients.ApiImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using Xunit;

namespace DorvoVan.UI.Tests.Api;

public class ApiClientTests
{
    private sealed class RecordingHandler(HttpStatusCode status, string body) : HttpMessageHandler
    {
        /// <summary>
        /// Holds only the most recent request, which is enough because each test makes one call.
        /// </summary>
        public Uri? RequestUri { get; private set; }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            RequestUri = request.RequestUri;
            // Each call gets a new response carrying the same body, with a JSON content type so
            // the client deserializes it.
            return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body, Encoding.UTF8, "application/json") });
        }
    }

    private static (ApiImporterServiceClient, RecordingHandler) Client(HttpStatusCode status, string body)
    {
        var handler = new RecordingHandler(status, body);
        return (new ApiImporterServiceClient(new HttpClient(handler) { BaseAddress = new Uri("http://127.0.0.1/api/") }), handler);
    }

    [Fact]
    public async Task Typed_result_is_read_from_the_service_prefixed_url()
    {
        var (client, handler) = Client(HttpStatusCode.OK, "true");
        var individualId = Guid.NewGuid();
        var accountId = Guid.NewGuid();

        var status = await client.GetAuthStatusAsync(individualId, accountId);

        Assert.True(status);
        // The expected URL keeps "api/" from the base address, and the service segment and route
        // follow after it.
        Assert.Equal($"http://127.0.0.1/api/transaction-importers-api/individuals/{individualId}/accounts/{accountId}/auth/status", handler.RequestUri!.ToString());
    }

    [Fact]
    public async Task Error_body_becomes_a_typed_api_exception()
    {
        // A 400 reply whose JSON body carries only a localizedMessage; the client must turn it
        // into the typed exception asserted below.
        var (client, _) = Client(HttpStatusCode.BadRequest, "{\"localizedMessage\":\"Account not found\"}");

        var ex = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() => client.GetAuthStatusAsync(Guid.NewGuid(), Guid.NewGuid()));

        Assert.Equal(400, ex.StatusCode);
        Assert.Equal("Account not found", ex.Result.LocalizedMessage);
    }
}
