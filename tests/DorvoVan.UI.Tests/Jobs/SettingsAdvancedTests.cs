/*
 * Tests the advanced settings page for custom assets and asset maps. The tests go through the
 * page, dispatched store actions and the asset and transaction services, then check the rendered
 * text, the settings store and the records on the server. They cover adding a custom asset, a map
 * limited to one platform surviving a reload, a refused duplicate mapping reported once, and an
 * edit that changes the mapped asset.
 */
using Bunit;
using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.AssetMapModal;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.LoadSettings;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.Tests.Support;
using Xunit;

namespace DorvoVan.UI.Tests.Jobs;

/// <summary>Settings, advanced.</summary>
public class SettingsAdvancedTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task A_custom_asset_added_on_the_page_is_stored_and_listed()
    {
        await using var program = await ProgramContext.StartAsync(backend);
        await new UserServiceClient(program.User.Http).UpdateUserStateAsync(program.User.UserId.ToString(), new() { RequiresOnboarding = false });
        var app = program.RenderApp("/individual/settings/advanced");

        // The button stays disabled until the user's custom assets have loaded.
        app.WaitForAssertion(() => Assert.False(app.FindAll("button").Single(b => b.TextContent.Trim() == "Add Asset").HasAttribute("disabled")), Ui.Patience);
        app.Click("Add Asset");
        // The dialog's inputs are rendered only after the click, so the test waits for the symbol
        // field.
        app.WaitForAssertion(() => app.Find("input[placeholder='Symbol...']"), Ui.Patience);
        app.Find("input[placeholder='Symbol...']").Input("MYT");
        app.Find("input[placeholder='Name...']").Input("My Token");
        app.Click("Save");

        app.WaitForText("Custom asset created");
        // Reads the custom assets from the server; Assert.Single requires exactly the one just
        // added.
        var stored = await new AssetServiceClient(program.User.Http).GetUserScopedAssetsAsync(program.User.IndividualId!.Value);
        var asset = Assert.Single(stored);
        Assert.Equal(("MYT", "My Token"), (asset.TickerSymbol, asset.DisplayName));
        app.WaitForText("My Token");
    }

    [Fact]
    public async Task An_asset_map_limited_to_binance_is_stored_for_binance_and_listed_after_a_reload()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        // Takes the first asset the search returns for USD as the target of the map.
        var asset = (await new AssetServiceClient(program.User.Http).SearchAssetsAsync(null, 1, "USD", true)).First();
        var app = program.RenderApp("/individual/settings/advanced");
        // Waits for "Add Map" to be enabled, as with "Add Asset", before dispatching the create
        // action.
        app.WaitForAssertion(() => Assert.False(app.FindAll("button").Single(b => b.TextContent.Trim() == "Add Map").HasAttribute("disabled")), Ui.Patience);

        // The map is created by dispatching the store action directly, without the dialog. Its
        // filter lists one platform and leaves the second list empty.
        program.Dispatcher.Dispatch(new CreateAssetMapActionRequest
        {
            AssetId = asset.Id, TickerSymbol = "USDX", SettingsFilter = new([DorvoVan.Common.SupportedPlatform.Binance], []),
        });

        app.WaitForText("USDX");
        var stored = Assert.Single(await new TransactionsServiceClient(program.User.Http).GetSharedSymbolsAsync(program.User.IndividualId!.Value));
        // The service client has its own platform enum, so the stored value is compared with that
        // client's member and not with the UI enum used in the filter.
        Assert.Equal([SupportedPlatform.BINANCE], stored.PlatformIds);
        // Reloading settings from the server shows that the stored platform maps back to the UI
        // enum in the store.
        program.Dispatcher.Dispatch(new LoadSettingsActionRequest(program.User.IndividualId!.Value));
        app.WaitForAssertion(() => Assert.Equal([DorvoVan.Common.SupportedPlatform.Binance],
            Assert.Single(program.State<SettingsState>().AssetMapDictionary.Values).SettingsFilter.PlatformIds), Ui.Patience);
    }

    [Fact]
    public async Task Mapping_a_mapped_ticker_again_names_the_asset_it_is_mapped_to()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        // Connecting realtime is what makes a second, pushed copy of the error possible, and the
        // end of this test checks for that copy.
        await program.ConnectRealtimeAsync();
        var individualId = program.User.IndividualId!.Value;
        var assets = new AssetServiceClient(program.User.Http);
        await assets.AddUserScopedAssetAsync(individualId, new AddUserScopedAssetCommand { TickerSymbol = "MYT", DisplayName = "My Token" });
        var asset = Assert.Single(await assets.GetUserScopedAssetsAsync(individualId));
        await new TransactionsServiceClient(program.User.Http).CreateSharedSymbolAsync(individualId,
            new CreateSharedSymbolSettingsCommand { AssetId = asset.Id, TickerSymbol = "ZN" });
        var app = program.RenderApp("/individual/settings/advanced");
        app.WaitForText("ZN");

        program.Dispatcher.Dispatch(new CreateAssetMapActionRequest { AssetId = asset.Id, TickerSymbol = "ZN", SettingsFilter = new() });

        app.WaitForText("ZN is already mapped to My Token (MYT).");
        // Said once: the 400 alone, no realtime copy of it.
        await Task.Delay(500);
        // Splitting on the message gives one more piece than it has occurrences. Skipping the
        // first piece leaves one per occurrence, and Single requires exactly one.
        Assert.Single(app.Text().Split("ZN is already mapped to My Token (MYT).").Skip(1));
    }

    [Fact]
    public async Task Editing_an_asset_map_stores_the_asset_chosen_in_the_dialog()
    {
        await using var program = await (await ProgramContext.StartAsync(backend)).OnboardedAsync();
        var individualId = program.User.IndividualId!.Value;
        var assets = new AssetServiceClient(program.User.Http);
        await assets.AddUserScopedAssetAsync(individualId, new AddUserScopedAssetCommand { TickerSymbol = "MYT", DisplayName = "My Token" });
        await assets.AddUserScopedAssetAsync(individualId, new AddUserScopedAssetCommand { TickerSymbol = "OTK", DisplayName = "Other Token" });
        var other = (await assets.GetUserScopedAssetsAsync(individualId)).Single(a => a.TickerSymbol == "OTK");
        var transactions = new TransactionsServiceClient(program.User.Http);
        // ZN starts out mapped to MYT, so saving OTK in the dialog shows as a change.
        await transactions.CreateSharedSymbolAsync(individualId, new CreateSharedSymbolSettingsCommand
        {
            AssetId = (await assets.GetUserScopedAssetsAsync(individualId)).Single(a => a.TickerSymbol == "MYT").Id, TickerSymbol = "ZN", SettingsFilter = new(),
        });
        var app = program.RenderApp("/individual/settings/advanced");
        app.WaitForText("ZN");

        // Pressing the grid item's clickable area opens the menu that holds "Edit".
        await program.Press(() => app.FindComponent<AssetMapGridItem>().Find(".cursor-pointer"));
        app.Click("Edit");
        app.WaitForAssertion(() => app.FindComponent<AssetMapForm>(), Ui.Patience);
        // The picker's ValueChanged callback is invoked on the renderer's dispatcher, as component
        // callbacks need, so it selects OTK as if the user had chosen it.
        await program.Renderer.Dispatcher.InvokeAsync(() => app.FindComponent<AssetPicker<string>>().Instance.ValueChanged.InvokeAsync(other.Id));
        // The search is scoped to the form, because the page can hold other "Save" buttons.
        await program.Press(() => app.FindComponent<AssetMapForm>().FindAll("button").Single(b => b.TextContent.Trim() == "Save"));

        // Both the settings store and the service must show the map moved to OTK.
        await program.WaitForAsync(() => Assert.Equal(other.Id, Assert.Single(program.State<SettingsState>().AssetMapDictionary.Values).AssetId), Ui.Patience);
        Assert.Equal(other.Id, Assert.Single(await transactions.GetSharedSymbolsAsync(individualId)).AssetId);
    }
}
