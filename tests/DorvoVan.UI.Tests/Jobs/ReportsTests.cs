using System.Text.RegularExpressions;
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Job 8: reports.</summary>
public class ReportsTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Reports_count_the_capital_gains_of_imported_transactions_behind_the_purchase_check()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        // The page opens on the current tax year.
        var year = DateTime.UtcNow.Year;
        await program.User.ImportCsvAsync(
            $"{year}-01-01T00:00:01Z,buy,BTC,2,20000,0,bought",
            $"{year}-01-01T00:00:02Z,sell,BTC,1,30000,0,sold half");

        var app = program.RenderApp("/individual/reports");

        // The gain of $10,000 is counted, but shown masked behind the purchase check (the billing stand-in answers unpaid).
        string Shown() => Regex.Replace(app.Text(), @"\s+", " ");
        app.WaitForAssertion(() => Assert.Contains("Short Term Gains from assets held for less than one year. $XX,XXX", Shown()), Ui.Patience);
        Assert.Contains("Long Term Gains from assets held for greater than one year. $0.00", Shown());
        Assert.Contains("Upgrade to Unlock", Shown());
    }
}
