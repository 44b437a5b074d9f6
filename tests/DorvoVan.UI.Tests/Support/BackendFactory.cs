using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Microsoft.AspNetCore.Mvc.Testing;

namespace DorvoVan.UI.Tests.Support;

/// <summary>A user signed in to the stand-in host: an HttpClient for the API clients and the claims of bff/user.</summary>
public sealed record SignedInUser(HttpClient Http, string Email, Guid UserId, Guid? IndividualId, Guid? AgentId);

/// <summary>
/// The stand-in host (stubs/Backend) in memory. Users sign in through its bff/login form; their
/// client sends the anti-forgery header the client's AntiForgeryHandler adds and keeps the session cookie.
/// </summary>
public sealed class BackendFactory : WebApplicationFactory<Program>
{
    public async Task<SignedInUser> SignInAsync(string accountType = "individual", string? email = null, CookieContainer? cookies = null)
    {
        email ??= $"{accountType}-{Guid.NewGuid():N}@example.com";
        var http = new HttpClient(new CookieContainerHandler(cookies ?? new CookieContainer()) { InnerHandler = Server.CreateHandler() })
        {
            BaseAddress = new Uri("http://localhost/api/"),
        };
        http.DefaultRequestHeaders.Add("X-CSRF", "1");

        var login = await http.PostAsync("/bff/login", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["email"] = email, ["accountType"] = accountType, ["returnUrl"] = "/",
        }));
        if ((int)login.StatusCode != 302)
            throw new InvalidOperationException($"Sign-in of {email} answered {(int)login.StatusCode}.");

        var claims = (await http.GetFromJsonAsync<List<ClaimValue>>("/bff/user"))!.ToDictionary(c => c.Type, c => c.Value);
        Guid? Id(string type) => claims.TryGetValue(type, out var value) ? Guid.Parse(value) : null;
        return new SignedInUser(http, email, Id("at_user_id")!.Value, Id("at_individual_id"), Id("at_agent_id"));
    }

    private sealed record ClaimValue(string Type, string Value);
}
