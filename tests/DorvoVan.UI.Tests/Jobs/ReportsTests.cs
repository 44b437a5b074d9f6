/*
 * Tests tax reports through the page and through the report service. One test checks the masked
 * gains, the side pane and the checkout on the reports page. Another checks that a sale splits its
 * lots between short and long term. A third upgrades from the downloads dialog. The last refuses
 * the download of a finished export of an unpaid report, and no file is saved in the browser.
 */
using System.Text.RegularExpressions;
using Bunit;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.TaxReportDownloads.Components;
using DorvoVan.UI.State.Features.Individual.Report.Actions.DownloadExportFile;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Reports.</summary>
public class ReportsTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Reports_count_the_capital_gains_of_imported_transactions_behind_the_purchase_check()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        // The page opens on the current tax year.
        var year = DateTime.UtcNow.Year;
        // The rows are one second apart in the current year, so the sale follows the purchase: 1
        // BTC × (30,000 − 20,000) of short-term gain.
        await program.User.ImportCsvAsync(
            $"{year}-01-01T00:00:01Z,buy,BTC,2,20000,0,bought",
            $"{year}-01-01T00:00:02Z,sell,BTC,1,30000,0,sold half");

        var app = program.RenderApp("/individual/reports");

        // The gain of $10,000 is counted, but shown masked behind the purchase check (the billing stand-in answers unpaid).
        string Shown() => Regex.Replace(app.Text(), @"\s+", " ");
        app.WaitForAssertion(() => Assert.Contains("Short Term Gains from assets held for less than one year. $XX,XXX", Shown()), Ui.Patience);
        // The coin was held for one second, so nothing is long term.
        Assert.Contains("Long Term Gains from assets held for greater than one year. $0.00", Shown());
        Assert.Contains("Upgrade to Unlock", Shown());
        // The side pane loads: tier progress, the calculation method, the sources and the downloads box.
        app.WaitForAssertion(() =>
        {
            // These run-together strings are the text of neighbouring elements with no whitespace
            // between them; "2/100" follows the two imported rows.
            Assert.Contains("Usage and planStarter PlanNeeds upgrade2/100", Shown());
            Assert.Contains("tax settings pageFIFOTax Checklist", Shown());
            Assert.Contains("1 Sources Imported", Shown());
            Assert.Contains("Tax Report Downloads Transactions Tax Reports Tax Software", Shown());
        }, Ui.Patience);

        // Upgrading opens the report checkout with its plans.
        app.Click("Upgrade to Unlock");
        // The checkout is recognised by its plan heading.
        app.WaitForText("Select your plan");
    }

    [Fact]
    public async Task A_sale_taking_lots_of_both_terms_counts_each_lot_in_its_own_term()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        // Taking lots oldest first, the September 2023 sale uses 0.4 of the January lot, leaving
        // 0.6. That sale belongs to 2023, so it is outside the 2024 report read below.
        await program.User.ImportCsvAsync(
            "2023-01-10T10:00:00Z,buy,BTC,1,20000,0,january lot",
            "2023-02-10T10:00:00Z,buy,ETH,2,1000,0,february lot",
            "2023-06-01T10:00:00Z,buy,BTC,0.5,30000,0,june lot",
            "2023-09-01T10:00:00Z,sell,BTC,0.4,60000,0,from january",
            "2024-03-01T10:00:00Z,sell,BTC,0.8,60000,0,both lots",
            "2024-03-02T10:00:00Z,sell,ETH,2,2500,0,long",
            "2024-03-03T10:00:00Z,sell,SOL,5,150,0,no buy");
        var individualId = program.User.IndividualId!.Value;
        var reports = new ReportServiceClient(program.User.Http);
        // Picks the 2024 report by its year; Single fails if there is none or more than one.
        var reportId = (await reports.GetReportsAsync(individualId)).Single(r => r.Year == 2024).ReportId;

        // 0.6 BTC of January is long (24,000), 0.2 of June short (6,000); ETH long 3,000, SOL short 750.
        var summary = await reports.GetReportSummaryAsync(individualId, reportId);
        Assert.Equal((6750m, 27000m), (decimal.Parse(summary.ShortTermGain), decimal.Parse(summary.LongTermGain)));
        // The sale's own gain still sums its lots.
        var sale = (await new TransactionsServiceClient(program.User.Http).SearchTransactionsAsync(individualId, new SearchTransactionsQuery()))
            .TransactionsList.Single(t => t.Transaction.Description == "both lots").Transaction;
        // 24,000 long plus 6,000 short gives the sale's 30,000.
        Assert.Equal(30000m, decimal.Parse((await reports.GetTransactionCapitalGainsAsync(individualId, sale.Id)).Gain));
    }

    [Fact]
    public async Task Upgrading_from_the_downloads_dialog_closes_it_and_opens_the_checkout()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        // One purchase in the current year is enough to fill the downloads dialog.
        await program.User.ImportCsvAsync($"{DateTime.UtcNow.Year}-01-01T00:00:01Z,buy,BTC,2,20000,0,bought");

        var app = program.RenderApp("/individual/reports");
        app.Click("Tax Reports");
        app.WaitForText("Download Your Cryptocurrency Tax Reports");
        // Scoping the click to the dialog's tab component makes it hit the dialog's own "Upgrade
        // to Unlock" and not another button with the same text.
        app.FindComponent<TaxReportDownloadTabs>().Click("Upgrade to Unlock");
        app.WaitForText("Select your plan");
        // The checkout replaces the downloads dialog rather than opening over it.
        Assert.DoesNotContain("Download Your Cryptocurrency Tax Reports", app.Text());
    }

    [Fact]
    public async Task Downloading_a_finished_export_of_an_unpaid_report_is_refused_and_saves_no_file()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await program.User.ImportCsvAsync(
            "2024-01-10T10:00:00Z,buy,BTC,2,20000,0,bought",
            "2024-06-10T10:00:00Z,sell,BTC,1,30000,0,sold half");
        var individualId = program.User.IndividualId!.Value;
        var reports = new ReportServiceClient(program.User.Http);
        var reportId = (await reports.GetReportsAsync(individualId)).Single(r => r.Year == 2024).ReportId;
        // Asks for an IRS 8949 export consolidated by sale.
        var export = await reports.GenerateExportAsync(individualId, reportId, ExportType.IRS_8949, ConsolidateOption.Sell, null);
        // Polls every 100 ms, at most 100 times (about 10 seconds), until the export reports
        // Completed.
        for (var i = 0; i < 100 && export.Status != ExportStatus.Completed; i++)
        {
            await Task.Delay(100);
            export = await reports.GetExportStatusAsync(individualId, reportId, export.ExportFileId);
        }
        // Fails here if the export was still unfinished when polling stopped.
        Assert.Equal(ExportStatus.Completed, export.Status);

        // Builds the same request the UI dispatches for a download, from the report id and the
        // finished file id.
        var download = new DownloadExportFileActionRequest
        {
            ReportId = reportId,
            ExportStatusResult = new DorvoVan.UI.State.Features.Individual.Report.Models.ExportStatusResult { FileId = export.ExportFileId },
        };
        program.Dispatcher.Dispatch(download);

        // The request's result task must complete with false. WaitAsync throws if it does not
        // complete within Ui.Patience.
        Assert.False(await download.Result.Task.WaitAsync(Ui.Patience));
        // The refusal is the stand-in's purchase check.
        var refused = await Assert.ThrowsAsync<DorvoVan.UI.API.Clients.Exceptions.ApiException>(() => reports.DownloadExportFileAsync(individualId, reportId, export.ExportFileId));
        // 402 is the HTTP status for payment required.
        Assert.Equal(402, refused.StatusCode);
        // No interop call whose identifier contains "download" in any case may have been made, so
        // the browser never saved a file.
        Assert.DoesNotContain(program.JSInterop.Invocations, i => i.Identifier.Contains("download", StringComparison.OrdinalIgnoreCase));
    }
}
