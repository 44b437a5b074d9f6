/*
 * Checks the 2024 report built from imported CSV rows. It covers the transaction counts, the gain
 * and income figures, the capital-gains table with its sort and filters, and how a per-year
 * lot-order override moves the gain. Each test imports its own rows and then finds the 2024 report
 * through ReportOf2024Async. The last test walks the export flow (generate, poll, download) up to
 * the 402 refusal.
 */
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Backend;

/// <summary>The report stand-in as the 005 client meets it: figures computed from the imported transactions, downloads behind the purchase check.</summary>
public class ReportBackendTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>
    /// Reads the report list for the user's individual and picks the 2024 entry. Single throws if
    /// there is no such report, or more than one.
    /// </summary>
    private static async Task<(ReportServiceClient Client, Guid IndividualId, BasicReportInfoDTO Report)> ReportOf2024Async(SignedInUser user)
    {
        var client = new ReportServiceClient(user.Http);
        var reports = await client.GetReportsAsync(user.IndividualId!.Value);
        return (client, user.IndividualId!.Value, reports.Single(r => r.Year == 2024));
    }

    [Fact]
    public async Task Year_report_counts_and_computes_gains_and_income_of_the_imported_transactions()
    {
        var user = await backend.SignInAsync();
        await user.ImportCsvAsync(
            "2024-01-05T10:00:00Z,buy,BTC,1,20000,,",
            "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,",
            "2024-04-01T09:30:00Z,sell,BTC,0.25,10000,,",
            "2024-06-01T00:00:00Z,staking,ETH,2,1000,,");

        var (client, individualId, report) = await ReportOf2024Async(user);

        // Four rows in all: two incoming (the buy and the staking) and two outgoing (the two
        // sells).
        Assert.Equal((4, 2, 2), (report.TotalTxCount, report.IncomingTxCount, report.OutgoingTxCount));

        var summary = await client.GetReportSummaryAsync(individualId, report.ReportId);
        // The gains come from the 20000 lot. The March sale of 0.5 BTC at 30000 gives proceeds of
        // 15000 on a cost of 10000, so +5000. The April sale of 0.25 BTC at 10000 gives 2500 on a
        // cost of 5000, so −2500. Their net short-term gain is 2500.
        Assert.Equal(("2500", "0", "5000", "-2500"), (summary.ShortTermGain, summary.LongTermGain, summary.TotalProfit, summary.TotalLoss));
        Assert.True(summary.RequirePurchase);
        var staking = summary.TotalsPerTransactionType[Classifications.StakingIncome.Value.ToString()];
        // Staking 2 ETH at 1000 counts as 2000 of taxable income, keyed by the classification's
        // numeric value as text.
        Assert.Equal("2000", staking.Value);
        Assert.True(staking.IsTaxable);

        // As the capital gains table first asks: short term, newest sale first.
        var gains = await client.GetCapitalGainsAsync(individualId, report.ReportId, 0, 50, nameof(CapitalGain.DateSold), SortOrder.Descending, Term.Short, null, null);
        // Both sales are short term. With newest first, the April loss (−2500) comes before the
        // March gain (5000), so Last() is the March sale.
        Assert.Equal(2, gains.TotalItemCount);
        Assert.Equal(["-2500", "5000"], gains.Items.Select(g => g.GainLoss));
        var march = gains.Items.Last();
        Assert.Equal(("BTC", "0.5", "10000", "15000"), (march.AssetId, march.Amount, march.CostBasis, march.Proceeds));
        Assert.Equal(new DateTimeOffset(2024, 1, 5, 10, 0, 0, TimeSpan.Zero), march.DateAcquired);

        // Filtering by the Loss return type leaves only the April sale.
        var losses = await client.GetCapitalGainsAsync(individualId, report.ReportId, 0, 50, null, null, null, null, null, returnType: ReturnType.Loss);
        Assert.Equal("-2500", Assert.Single(losses.Items).GainLoss);
    }

    [Fact]
    public async Task Year_override_of_the_lot_order_changes_the_gain()
    {
        var user = await backend.SignInAsync();
        await user.ImportCsvAsync(
            "2024-01-05T10:00:00Z,buy,BTC,1,20000,,",
            "2024-02-05T10:00:00Z,buy,BTC,1,25000,,",
            "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,");
        var (client, individualId, report) = await ReportOf2024Async(user);
        // The 5000 gain means the 0.5 BTC sale was matched against the January lot at 20000.
        Assert.Equal("5000", (await client.GetReportSummaryAsync(individualId, report.ReportId)).ShortTermGain);

        await client.UpdateUserReportOverridesAsync(individualId, new UpdateUserReportOverridesCommand
        {
            IndividualId = individualId,
            Year = 2024,
            CalculationMethod = new CalculationMethodEnumObject { Value = (int)CalculationMethod.LIFO },
        });

        // With LIFO the February lot at 25000 is used, so 0.5 × (30000 − 25000) = 2500.
        Assert.Equal("2500", (await client.GetReportSummaryAsync(individualId, report.ReportId)).ShortTermGain);
        var overrides = await client.GetUserReportOverridesAsync(individualId);
        // The override is stored per year and can be read back with the LIFO value.
        Assert.Equal((int)CalculationMethod.LIFO, overrides.Single(o => o.Year == 2024).CalculationMethod.Value);
    }

    [Fact]
    public async Task Downloads_are_refused_without_a_purchase()
    {
        var user = await backend.SignInAsync();
        await user.ImportCsvAsync("2024-01-05T10:00:00Z,buy,BTC,1,20000,,", "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,");
        var (client, individualId, report) = await ReportOf2024Async(user);

        var direct = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() =>
            client.RetrieveFromCloudAsync(individualId, report.ReportId, ExportType.IRS_8949, ConsolidateOption.Sell));
        // The direct download is refused with 402 Payment Required and a typed error body.
        Assert.Equal(402, direct.StatusCode);
        Assert.Equal("A purchase is required to download this report.", direct.Result.LocalizedMessage);

        var export = await client.GenerateExportAsync(individualId, report.ReportId, ExportType.IRS_8949, ConsolidateOption.Sell, null);
        // Polls at most 100 times, 100 ms apart, which is about ten seconds. If the export is
        // still not Completed after that, the assert below fails.
        for (var i = 0; i < 100 && export.Status != ExportStatus.Completed; i++)
        {
            await Task.Delay(100);
            export = await client.GetExportStatusAsync(individualId, report.ReportId, export.ExportFileId);
        }
        Assert.Equal(ExportStatus.Completed, export.Status);

        // The file download throws an untyped ApiException, so the refusal text is checked in the
        // raw Response instead of a typed result.
        var file = await Assert.ThrowsAsync<ApiException>(() => client.DownloadExportFileAsync(individualId, report.ReportId, export.ExportFileId));
        Assert.Equal(402, file.StatusCode);
        Assert.Contains("A purchase is required", file.Response);
    }
}
