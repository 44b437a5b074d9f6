using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Job 11: missing cost basis troubleshooting.</summary>
public class MissingCostBasisTroubleshootingTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task A_sale_without_a_purchase_is_shown_as_missing_basis_of_its_asset()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        await program.User.ImportCsvAsync("2024-03-01T10:00:00Z,sell,SOL,10,100,0,sold never bought");

        var app = program.RenderApp("/individual/missing-basis-troubleshooting");

        await program.WaitForAsync(() =>
        {
            Assert.Contains("Missing Cost Basis Report", app.Text());
            Assert.Contains("It looks like you have SOL transactions that are missing cost basis", app.Text());
        }, TimeSpan.FromSeconds(30));
        Assert.DoesNotContain("No Assets With Missing Basis", app.Text());
    }

    [Fact]
    public async Task Without_sales_missing_basis_the_page_says_every_transaction_has_its_basis()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        await program.User.ImportCsvAsync("2024-01-01T10:00:00Z,buy,SOL,10,100,0,bought");

        var app = program.RenderApp("/individual/missing-basis-troubleshooting");

        await program.WaitForAsync(() => Assert.Contains("No Assets With Missing Basis", app.Text()), TimeSpan.FromSeconds(30));
    }
}
