/*
 * Checks what PersistMiddleware stores, using the localStorage.setItem calls bunit's JS interop
 * records, and what loads read back. The portfolio test closes the NFT alert and checks that only
 * that flag is written. Unloading must reset the flag in memory without overwriting storage. A
 * reload given the stored JSON must restore it and keep the alert hidden. The report test selects
 * the 2024 report, unloads and reloads, and checks that only CachedReportYear is written and the
 * selected year is 2024 again.
 */
using Bunit;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.CloseNftAlert;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Features.Individual.Report.Actions.SetSelectedReport;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Tests.Support;
using Newtonsoft.Json.Linq;
using Xunit;
using static DorvoVan.UI.Tests.State.StateHarness;

namespace DorvoVan.UI.Tests.State;

/// <summary>PersistMiddleware writes the [Persist] properties of loaded states to local storage; loads read them back.</summary>
public class PersistenceTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    /// <summary>What the store wrote under the key through Blazored LocalStorage to the browser's localStorage.</summary>
    private static JObject[] Written(StateHarness store, string key)
    {
        // bunit records invocations in a plain list while effects write from other threads: copy until a copy succeeds.
        while (true)
        {
            // Enumerating a List that another thread is adding to throws
            // InvalidOperationException; the loop simply retries until a whole pass completes.
            try
            {
                // Keeps only setItem calls whose first argument is the key and parses their second
                // argument, the JSON written.
                return store.JSInterop.Invocations
                    .Where(i => i.Identifier == "localStorage.setItem" && (string?)i.Arguments[0] == key)
                    .Select(i => JObject.Parse((string)i.Arguments[1]!))
                    .ToArray();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    [Fact]
    public async Task A_closed_nft_alert_is_stored_alone_survives_the_unload_and_comes_back_on_the_next_load()
    {
        await using var store = await StartAsync(backend);
        var loader = store.Get<IStateLoader<PortfolioState>>();

        // Subscribing starts the load; disposing the returned handle unsubscribes.
        var page = loader.Subscribe(() => { });
        await Until(() => loader.LoadingState == LoadingValue.Loaded, "the portfolio");
        store.Dispatcher.Dispatch(new CloseNftAlert());
        // Polls the recorded writes until one carries the flag as true.
        await Until(() => Written(store, "PortfolioState").Any(o => (bool?)o["UserClosedNftAlert"] == true), "the stored flag");

        // Only the [Persist] property is written, and only once the state had loaded.
        Assert.All(Written(store, "PortfolioState"), o => Assert.Equal(["UserClosedNftAlert"], o.Properties().Select(p => p.Name)));
        // This was the only subscriber, so disposing it lets the state unload.
        page.Dispose();
        await Until(() => store.State<PortfolioState>().LoadingValue == LoadingValue.Unloaded, "the unload");
        // Unloading resets the flag in memory to false.
        Assert.False(store.State<PortfolioState>().UserClosedNftAlert);
        // The unloaded (emptied) state did not overwrite what was stored.
        var stored = Written(store, "PortfolioState").Last();
        // The last write still holds true, so emptying the state did not write over the stored
        // value.
        Assert.True((bool?)stored["UserClosedNftAlert"]);

        // The next visit reads it back from local storage.
        store.JSInterop.Setup<string>("localStorage.getItem", "PortfolioState").SetResult(stored.ToString());
        page = loader.Subscribe(() => { });
        await Until(() => loader.LoadingState == LoadingValue.Loaded, "the portfolio to load again");
        Assert.True(store.State<PortfolioState>().UserClosedNftAlert);
        // A closed alert stays hidden after the reload.
        Assert.False(store.State<PortfolioState>().NftAlertVisible);
        page.Dispose();
    }

    [Fact]
    public async Task The_report_state_stores_only_the_year_of_the_report_last_viewed()
    {
        await using var store = await StartAsync(backend);
        // Trades in 2023 and 2024 give reports for both years, so there is a 2024 report to
        // select.
        await store.User.ImportCsvAsync("2023-01-05T10:00:00Z,buy,BTC,1,20000,,", "2024-03-01T09:30:00Z,sell,BTC,0.5,30000,,");
        var loader = store.Get<IStateLoader<ReportState>>();

        var page = loader.Subscribe(() => { });
        // SelectedReportYear being set is taken as the reports having loaded.
        await Until(() => store.State<ReportState>().SelectedReportYear is not null, "the reports");
        var report2024 = store.State<ReportState>().ReportForYear(2024)!;
        store.Dispatcher.Dispatch(new SetSelectedReportRequestAction { SelectedReportId = report2024.Id });
        await Until(() => store.State<ReportState>().SelectedReportYear == 2024, "the 2024 report");
        page.Dispose();
        await Until(() => store.State<ReportState>().LoadingValue == LoadingValue.Unloaded, "the unload");

        page = loader.Subscribe(() => { });
        // Polls the recorded writes until one carries 2024 as the year.
        await Until(() => Written(store, "ReportState").Any(o => (int?)o["CachedReportYear"] == 2024), "the stored year");

        // Every write for the key may contain only CachedReportYear, so neither the selected
        // report nor the report list is stored.
        Assert.All(Written(store, "ReportState"), o => Assert.All(o.Properties(), p => Assert.Equal("CachedReportYear", p.Name)));
        // After the reload, the selected year is 2024 again.
        await Until(() => store.State<ReportState>().SelectedReportYear == 2024, "the reload to keep the year");
        page.Dispose();
    }
}
