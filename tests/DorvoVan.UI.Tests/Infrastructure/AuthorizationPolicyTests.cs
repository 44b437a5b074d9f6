using DorvoVan.UI.Infrastructure.Security.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorvoVan.UI.Tests.Infrastructure;

/// <summary>
/// Which of the client's policies a user of each account type satisfies, signed in at the stand-in BFF.
/// </summary>
public class AuthorizationPolicyTests(WebApplicationFactory<Program> backend) : IClassFixture<WebApplicationFactory<Program>>
{
    private static readonly string[] AllPolicies = [Policies.User, Policies.Individual, Policies.Agent, Policies.Support, Policies.Admin];

    [Theory]
    [InlineData(null, new string[0])]
    [InlineData("individual", new[] { Policies.User, Policies.Individual })]
    [InlineData("agent", new[] { Policies.User, Policies.Agent })]
    [InlineData("support", new[] { Policies.User, Policies.Support })]
    [InlineData("admin", new[] { Policies.User, Policies.Support, Policies.Admin })]
    public async Task Account_type_satisfies_its_own_policies(string? accountType, string[] expected)
    {
        using var session = new BffSession(backend);
        if (accountType != null)
            await session.SignInAsync(accountType);
        var user = (await session.Provider.GetAuthenticationStateAsync()).User;
        var authorization = session.Services.GetRequiredService<IAuthorizationService>();

        var satisfied = new List<string>();
        foreach (var policy in AllPolicies)
            if ((await authorization.AuthorizeAsync(user, policy)).Succeeded)
                satisfied.Add(policy);

        Assert.Equal(expected, satisfied);
    }
}
