using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Job 7: review.</summary>
public class ReviewTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task A_sale_without_a_purchase_is_shown_as_missing_cost_basis()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new UpdateUserStateCommand { RequiresOnboarding = false });
        await program.User.ImportCsvAsync("2024-03-01T09:30:00Z,sell,BTC,0.2,61000,,Sold before any buy");

        var app = program.RenderApp("/individual/review");

        await app.WaitForMarkupAsync(program, "Missing Cost Basis", TimeSpan.FromSeconds(40));
        Assert.Contains("To Review (1)", app.Markup);
    }
}
