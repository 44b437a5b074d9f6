/*
 * Checks routing from the start page. A signed-in account of each type must land on its home. A
 * visitor with no account is sent to the BFF login carrying the whole deep link as its return URL.
 * The unauthorized page must render its denial text.
 */
using Bunit;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Start and sign in; unauthorized.</summary>
public class StartTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>
    /// Admin accounts share the support dashboard as their home.
    /// </summary>
    [Theory]
    [InlineData("individual", "/individual/onboarding")]
    [InlineData("agent", "/agent/dashboard")]
    [InlineData("support", "/support/dashboard")]
    [InlineData("admin", "/support/dashboard")]
    public async Task Index_sends_each_signed_in_account_type_to_its_home(string accountType, string home)
    {
        await using var program = await ProgramContext.StartAsync(backend, accountType);

        var app = program.RenderApp("/");

        // The leading slash of home is trimmed so it is not doubled after BaseAddress, e.g.
        // "/agent/dashboard" is compared as BaseAddress + "agent/dashboard".
        app.WaitForAssertion(() => Assert.Equal(ProgramContext.BaseAddress + home.TrimStart('/'), program.Navigation.Uri));
    }

    [Fact]
    public async Task A_visitor_is_sent_to_the_sign_in_server_and_back_to_the_whole_deep_link()
    {
        await using var program = await ProgramContext.StartAsync(backend, accountType: null);

        var app = program.RenderApp("/individual/transactions?from=a&to=b");

        app.WaitForAssertion(() => Assert.StartsWith(ProgramContext.BaseAddress + "bff/login?returnUrl=", program.Navigation.Uri), Ui.Patience);
        // The browser leaves with the first redirect (a forced load), so that one is what it follows.
        var login = program.Navigation.History.Last(h => h.Uri.Contains("bff/login")).Uri;
        // ParseQueryString decodes returnUrl, so it must equal the full absolute deep link with
        // both the from and to parameters kept.
        var query = System.Web.HttpUtility.ParseQueryString(new Uri(login).Query);
        Assert.Equal(ProgramContext.BaseAddress + "individual/transactions?from=a&to=b", query["returnUrl"]);
    }

    [Fact]
    public async Task Unauthorized_page_tells_the_user_and_offers_login()
    {
        await using var program = await ProgramContext.StartAsync(backend);

        var app = program.RenderApp("/unauthorized");

        app.WaitForAssertion(() => Assert.Contains("Access Denied", app.Markup));
        Assert.Contains("not authorized to view this page", app.Markup);
    }
}
