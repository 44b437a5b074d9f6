/*
 * Wraps the HttpClient configured for the API address; the implicit conversion lets it be passed
 * wherever an HttpClient is expected.
 */
using System.Net.Http;

namespace DorvoVan.UI.Infrastructure.Security.Clients;

public class ApiHttpClient
{
    public ApiHttpClient(HttpClient client)
    {
        Client = client;
    }

    public HttpClient Client { get; }

    public static implicit operator HttpClient(ApiHttpClient client) => client.Client;
}
