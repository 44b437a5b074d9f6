using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Bunit;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Components.Common;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.SelectBalanceReport;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Asset balance report.</summary>
public class AssetBalanceReportTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task The_report_shows_the_balance_of_an_asset_from_its_transactions()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        await program.User.ImportCsvAsync(
            "2024-01-10T10:00:00Z,buy,BTC,3,20000,0,bought",
            "2024-06-10T10:00:00Z,sell,BTC,1,30000,0,sold one",
            "2024-07-10T10:00:00Z,sell,SOL,5,150,0,sold without a buy");

        var app = program.RenderApp("/individual/asset-balance-report");
        app.WaitForText("Asset Balance Report");
        // What the asset picker dispatches when the user picks BTC.
        await app.InvokeAsync(() => program.Dispatcher.Dispatch(new SelectBalanceReportAction("BTC")));

        string Shown() => Regex.Replace(app.Text(), @"\s+", " ");
        await program.WaitForAsync(() =>
        {
            Assert.Contains("Calculated BTC Balance (Global) Current balance of BTC calculated from imported transactions across all wallets.2 BTC", Shown());
            Assert.Contains("BTC with known cost basis", Shown());
        }, TimeSpan.FromSeconds(40));

        // SOL's negative balance shows the troubleshooting section; BTC, without a warning, none.
        await app.InvokeAsync(() => program.Dispatcher.Dispatch(new SelectBalanceReportAction("SOL")));
        await program.WaitForAsync(() => Assert.Contains("you have negative calculated balances of SOL", Shown()), Ui.Patience);
        await app.InvokeAsync(() => program.Dispatcher.Dispatch(new SelectBalanceReportAction("BTC")));
        await program.WaitForAsync(() => Assert.DoesNotContain("negative calculated balances", Shown()), Ui.Patience);
    }

    /// <summary>
    /// Hide Section and Show Section only swap the cards' collapse and expand classes: the theme must
    /// define them, the collapse keeping its end state, for the cards to go and come back. Likewise the
    /// cards' spinning loader and the pulse of a highlighted row.
    /// </summary>
    [Fact]
    public void The_theme_defines_the_animations_that_hide_and_show_the_troubleshooting_cards()
    {
        static string Here([CallerFilePath] string path = "") => path;
        var theme = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Here())!, "../../../src/DorvoVan.UI.Blazor.Client.Web/Styles/tailwind.css"));
        Assert.All(Attributes.CollapseAnimation.Values, name => Assert.Matches($"--{name}:[^;]* forwards;", theme));
        Assert.All(Attributes.ExpandAnimation.Values, name => Assert.Contains($"--{name}:", theme));
        Assert.All(new[] { "animate-rotate-border", Attributes.PulseBorderAnimation[1] }, name => Assert.Matches($"--{name}:[^;]* infinite;", theme));
    }
}
