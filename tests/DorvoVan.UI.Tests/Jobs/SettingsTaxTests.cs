/*
 * Checks that picking HIFO on the tax settings page is written to the report service as the
 * override with no year, which the page labels All Tax Years. The result is polled because it is
 * stored asynchronously.
 */
using Bunit;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Settings, tax.</summary>
public class SettingsTaxTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Choosing_a_cost_basis_method_stores_it_for_all_tax_years()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        var app = program.RenderApp("/individual/settings/tax");
        app.WaitForText("All Tax Years");

        app.Click("FIFO");
        // The stored method must be HIFO, the later of the two clicks.
        app.Click("HIFO");

        var reports = new ReportServiceClient(program.User.Http);
        // Polls up to 100 times, 100 ms apart (about 10 s); the override whose Year is null holds
        // the all-years method, and Single throws unless there is exactly one.
        for (var i = 0; i < 100; i++)
        {
            var stored = (await reports.GetUserReportOverridesAsync(program.User.IndividualId!.Value)).Single(o => o.Year == null);
            if (stored.CalculationMethod?.Value == (int)CalculationMethod.HIFO)
                return;
            await Task.Delay(100);
        }
        Assert.Fail("The stand-in never stored HIFO as the method of all tax years.");
    }
}
