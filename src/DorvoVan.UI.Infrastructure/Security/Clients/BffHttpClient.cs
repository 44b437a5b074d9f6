/*
 * Typed wrapper around the HttpClient configured for the BFF address, exposed through Client.
 */
using System.Net.Http;

namespace DorvoVan.UI.Infrastructure.Security.Clients;

public class BffHttpClient
{
    public BffHttpClient(HttpClient client)
    {
        Client = client;
    }

    public HttpClient Client { get; }
}
