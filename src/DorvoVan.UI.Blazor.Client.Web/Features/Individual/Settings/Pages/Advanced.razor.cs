/*
 * Renders the advanced settings page inside the settings layout, building its render tree by hand
 * instead of from markup. On first initialization it dispatches a request to load the user-scoped
 * assets, while asset maps are read from an injected settings state loader. The page holds two
 * portlets, each containing a settings row. Each row has an add button that opens a modal, and a
 * footer that shows a loader until its state reports Loaded. After that, the footer shows a grid
 * of items sorted by ticker symbol. A confirmed asset-map modal becomes a create action dispatched
 * to the Fluxor store.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Layouts;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.AssetMapModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.CustomAssetModal;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadUserScopedAssets;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.CreateAssetMap;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Pages;

[Route("/individual/settings/advanced")]
[Layout(typeof(SettingsLayout))]
public class Advanced : StatefulComponent
{
    /// <summary>
    /// Passed to Routing.TitleForRoute to produce the page title, so it has to stay equal to the
    /// Route attribute above or the title lookup uses a different route.
    /// </summary>
    private const string PageRoute = "/individual/settings/advanced";
    /// <summary>
    /// Shared by both footers: one column on small screens, two from md and three from lg, so both
    /// grids line up the same way.
    /// </summary>
    private const string GridClass = "grid grid-cols-1 md:grid-cols-2 lg:grid-cols-3 gap-4 w-full px-6 py-5";
    /// <summary>
    /// Centers the vertical loader in the footer area while a section is still loading.
    /// </summary>
    private const string LoaderClass = "flex flex-grow items-center justify-center px-6 py-5";

    /// <summary>
    /// Its Value supplies both the loading status and the asset map dictionary that the asset maps
    /// section reads on every render.
    /// </summary>
    [Inject]
    public required IStateLoader<SettingsState> SettingsState { get; set; }
    
    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }
    
    [Inject]
    public required IModalService ModalService { get; set; }
    
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    
    [Inject]
    public required IRouting Routing { get; set; }
    
    /// <summary>
    /// True for every loading value except Loaded, so the Add Map button stays disabled and the
    /// loader stays up until loading has finished.
    /// </summary>
    private bool AssetMapsLoading => SettingsState.Value.LoadingValue is not LoadingValue.Loaded;
    private bool CustomAssetsLoading => AssetsState.Value.UserScopedAssetsLoadingValue is not LoadingValue.Loaded;

    /// <summary>
    /// Re-sorted on each access, so every render lists the maps in ticker order no matter what
    /// order the dictionary holds them in.
    /// </summary>
    private IEnumerable<AssetMap> AssetMaps => SettingsState.Value.AssetMapDictionary.Values.OrderBy(o => o.TickerSymbol);
    private IEnumerable<UserScopedAsset> UserScopedAssets => AssetsState.Value.UserScopedAssets.Values.OrderBy(o => o.TickerSymbol);

    /// <summary>
    /// Waits for the modal to close. A canceled result dispatches nothing. Otherwise the
    /// null-forgiving operators rely on a non-canceled result having its asset, ticker symbol and
    /// filter filled in.
    /// </summary>
    private async Task OpenAddAssetMapModal()
    {
        var parameters = new AssetMapParameters("Add Map");
        var result = await ModalService.Show<AssetMapModal, AssetMapParameters, AssetMapResult>(parameters, AssetMapModal.ModalOptions);
        if (result.Canceled) return;
        
        // add request action
        Dispatcher.Dispatch(new CreateAssetMapActionRequest
        {
            AssetId = result.Asset!,
            TickerSymbol = result.TickerSymbol!,
            SettingsFilter = result.SettingsFilter!
        });
    }
    
    private async Task OpenAddCustomAssetModal()
    {
        var parameters = new CustomAssetParameters("Add Asset", "Create a custom asset for your account.");
        var result = await ModalService.Show<CustomAssetModal, CustomAssetParameters, CustomAssetResult>(parameters, AssetMapModal.ModalOptions);
    }

    /// <summary>
    /// Runs once per component instance, so navigating back to the page creates a new instance and
    /// dispatches the load request again. The base call goes first so the base component's own
    /// setup precedes the dispatch.
    /// </summary>
    protected override void OnInitialized()
    {
        base.OnInitialized();
            
        Dispatcher.Dispatch(new LoadUserScopedAssetsActionRequest());
    }

    /// <summary>
    /// Sequence numbers are fixed per call site so the renderer's diff can match frames between
    /// renders. Each number is used only once across this component's fragments, so new frames need
    /// fresh numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The title text is a child fragment of PageTitle, resolved from the route constant on
        // each render.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Routing.TitleForRoute(PageRoute))));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\n\n");

        builder.OpenComponent<SettingsPane>(4);
        builder.AddComponentParameter(5, "Header", "Advanced Settings");
        // The method group is cast to RenderFragment so the pane renders the two portlets as its
        // body.
        builder.AddAttribute(6, "Body", (RenderFragment)BuildPaneBody);
        builder.CloseComponent();
    }

    private void BuildPaneBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Portlet>(7);
        builder.AddComponentParameter(8, "HeaderText", "ASSET MAPS");
        builder.AddComponentParameter(9, "Divider", true);
        builder.AddAttribute(10, "Body", (RenderFragment)BuildAssetMapsSection);
        builder.CloseComponent();

        // The numbers jump from 10 to 33 because 11 through 32 are taken by BuildAssetMapsSection,
        // which keeps every number unique.
        builder.AddMarkupContent(33, "\n        ");

        builder.OpenComponent<Portlet>(34);
        builder.AddComponentParameter(35, "HeaderText", "CUSTOM ASSETS");
        builder.AddComponentParameter(36, "Divider", true);
        builder.AddComponentParameter(37, "Class", "mt-6");
        builder.AddAttribute(38, "Body", (RenderFragment)BuildCustomAssetsSection);
        builder.CloseComponent();
    }

    private void BuildAssetMapsSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "divide-y divide-gray-200");
        builder.OpenComponent<SettingsRow>(13);
        builder.AddComponentParameter(14, "Header", "Add Map");
        builder.AddComponentParameter(15, "SubHeader", "Map a ticker symbol to a specific asset. This is useful when a token you transact with shares a ticker symbol with other tokens.");
        // The Body slot of the row holds only the add button. The Footer slot below holds the
        // loader or the grid.
        builder.AddAttribute(16, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<Button>(17);
            body.AddComponentParameter(18, "DisplayType", (DisplayType?)DisplayType.Secondary);
            body.AddComponentParameter(19, "SuffixIcon", (IconType?)IconType.Plus);
            body.AddComponentParameter(20, "Size", (Size?)Size.Small);
            // Creating the callback with this as receiver makes the component re-render after the
            // async handler finishes.
            body.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddAssetMapModal));
            body.AddComponentParameter(22, "Disabled", AssetMapsLoading);
            body.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(24, "Add Map")));
            body.CloseComponent();
        }));
        builder.AddAttribute(25, "Footer", (RenderFragment)(footer =>
        {
            // While loading, only the loader is emitted and the fragment returns early, so a
            // partial grid never appears.
            if (AssetMapsLoading)
            {
                footer.OpenElement(26, "div");
                footer.AddAttribute(27, "class", LoaderClass);
                footer.OpenComponent<VerticalLoader>(28);
                footer.CloseComponent();
                footer.CloseElement();
                return;
            }

            // When the dictionary is empty nothing is rendered under the row, not even the grid
            // wrapper.
            if (SettingsState.Value.AssetMapDictionary.Count > 0)
            {
                footer.OpenElement(29, "div");
                footer.AddAttribute(30, "class", GridClass);
                foreach (var assetMap in AssetMaps)
                {
                    footer.OpenComponent<AssetMapGridItem>(31);
                    footer.AddComponentParameter(32, "AssetMap", assetMap);
                    // Keying by the map object lets the diff keep each grid item's component
                    // instance when the sorted order shifts.
                    footer.SetKey(assetMap);
                    footer.CloseComponent();
                }
                footer.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildCustomAssetsSection(RenderTreeBuilder builder)
    {
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "divide-y divide-gray-200");
        builder.OpenComponent<SettingsRow>(41);
        builder.AddComponentParameter(42, "Header", "Add Custom Asset");
        // A fragment is used here instead of a plain sub-header string so the text can embed a
        // link component in the middle of the sentence.
        builder.AddAttribute(43, "SubHeaderFragment", (RenderFragment)(subHeader =>
        {
            subHeader.OpenElement(44, "p");
            subHeader.AddAttribute(45, "class", "text-md font-normal text-gray-800");
            subHeader.AddContent(46, "Create a custom asset for your account. This is useful if you transact with an asset that does not currently exist in DorvoVan. Check out the ");
            subHeader.OpenComponent<TextLink>(47);
            subHeader.AddComponentParameter(48, "Href", "https://help.taxtracker.example/articles/add-custom-asset");
            subHeader.AddComponentParameter(49, "Target", Target.Blank);
            subHeader.AddAttribute(50, "ChildContent", (RenderFragment)(content => content.AddContent(51, "help guide")));
            subHeader.CloseComponent();
            subHeader.AddContent(52, " for more info.");
            subHeader.CloseElement();
        }));
        builder.AddAttribute(53, "Body", (RenderFragment)(body =>
        {
            body.OpenComponent<Button>(54);
            body.AddComponentParameter(55, "DisplayType", (DisplayType?)DisplayType.Secondary);
            body.AddComponentParameter(56, "SuffixIcon", (IconType?)IconType.Plus);
            body.AddComponentParameter(57, "Size", (Size?)Size.Small);
            body.AddComponentParameter(58, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenAddCustomAssetModal));
            // Disabled until the user-scoped assets report Loaded, mirroring the asset map button
            // above.
            body.AddComponentParameter(59, "Disabled", CustomAssetsLoading);
            body.AddAttribute(60, "ChildContent", (RenderFragment)(content => content.AddContent(61, "Add Asset")));
            body.CloseComponent();
        }));
        builder.AddAttribute(62, "Footer", (RenderFragment)(footer =>
        {
            // Same early-return pattern as the asset maps footer: the loader alone is shown until
            // loading completes.
            if (CustomAssetsLoading)
            {
                footer.OpenElement(63, "div");
                footer.AddAttribute(64, "class", LoaderClass);
                footer.OpenComponent<VerticalLoader>(65);
                footer.CloseComponent();
                footer.CloseElement();
                return;
            }

            // With no user-scoped assets the footer stays empty.
            if (AssetsState.Value.UserScopedAssets.Count > 0)
            {
                footer.OpenElement(66, "div");
                footer.AddAttribute(67, "class", GridClass);
                foreach (var asset in UserScopedAssets)
                {
                    footer.OpenComponent<CustomAssetGridItem>(68);
                    // Only the Id is passed, so the grid item has to resolve the asset's details
                    // itself.
                    footer.AddComponentParameter(69, "AssetId", asset.Id);
                    // Keyed by Id, so a grid item keeps its identity across re-sorts and
                    // re-renders while its asset stays in state.
                    footer.SetKey(asset.Id);
                    footer.CloseComponent();
                }
                footer.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
