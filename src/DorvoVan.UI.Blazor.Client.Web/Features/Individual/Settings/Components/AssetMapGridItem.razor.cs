/*
 * Renders one asset-mapping row: the map's own ticker, then the display name and ticker of the
 * mapped asset when the assets store holds it, and a three-dot menu offering Edit and Delete. Edit
 * opens AssetMapModal filled with the map's current values and dispatches an edit request only
 * when the modal returns a result that is not canceled. Delete dispatches its request at once,
 * with no modal in between. The Menu instance is captured into a field during rendering so that
 * the expander icon can toggle that same menu.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.AssetMapModal;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.DeleteAssetMap;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.EditAssetMap;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Components;

public class AssetMapGridItem : StatefulComponent
{
    /// <summary>
    /// Set by the reference capture in BuildRenderTree and read by BuildMenuExpander to bind the
    /// icon click to ToggleExpand.
    /// </summary>
    private Menu _menu;
    
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required Fluxor.IDispatcher Dispatcher { get; set; }
    [Inject] public required Fluxor.IState<AssetsState> AssetsState { get; set; }
    [Inject] public required Fluxor.IState<PlatformsState> PlatformState { get; set; }
    [Parameter] public AssetMap AssetMap { get; set; }

    /// <summary>
    /// Checks ContainsKey before indexing, so a map whose AssetId has no entry in the store yields
    /// null instead of throwing, and the row then shows only the map's ticker.
    /// </summary>
    private Asset? Asset => !AssetsState.Value.Assets.ContainsKey(AssetMap.AssetId) ? null : AssetsState.Value.Assets[AssetMap.AssetId];

    private async Task OpenEditModal()
    {
        // Pre-fills the modal with the map's current asset, ticker and platform filter;
        // AssetMapParameters converts the SupportedPlatform values to ints for the form.
        var parameters = new AssetMapParameters("Update Asset Map", AssetMap.AssetId, AssetMap.TickerSymbol, AssetMap.SettingsFilter.PlatformIds);
        var result = await ModalService.Show<AssetMapModal, AssetMapParameters, AssetMapResult>(parameters, AssetMapModal.ModalOptions);

        // A cancel or close of the modal dispatches nothing and leaves the map unchanged.
        if (!result.Canceled)
        {
            // The asset chosen in the modal is sent along with the ticker and the platform filter.
            Dispatcher.Dispatch(new EditAssetMapActionRequest()
            {
                Id = AssetMap.Id,
                TickerSymbol = result.TickerSymbol,
                AssetId = result.Asset,
                SettingsFilter = result.SettingsFilter
            });
        }
    }

    private void DeleteAssetMapping()
    {
        // Deletion is keyed only by the map Id and runs as soon as the menu item is clicked.
        Dispatcher.Dispatch(new DeleteAssetMapActionRequest
        {
            Id = AssetMap.Id
        });
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 29 are fixed per source position so Blazor can diff renders; the
        // conditional block keeps its own numbers whether or not it is emitted.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-row justify-between items-center rounded-sm border p-3");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-wrap");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "text-base text-gray-950 mr-2");
        builder.AddContent(6, AssetMap.TickerSymbol);
        builder.CloseElement();
        // The asset's name block appears only when the store holds the mapped asset.
        if (Asset != null)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "text-base text-gray-800");
            builder.AddContent(9, Asset.DisplayName);
            builder.AddContent(10, " (");
            builder.AddContent(11, Asset.TickerSymbol);
            builder.AddContent(12, ")");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.OpenComponent<Menu>(13);
        // The expanded flag supplied by Menu is ignored, so the same icon renders whether the menu
        // is open or closed.
        builder.AddAttribute(14, "Expander", (RenderFragment<bool>)(expanded => BuildMenuExpander));
        builder.AddAttribute(15, "Items", (RenderFragment)(items =>
        {
            items.OpenComponent<MenuItem>(16);
            items.AddComponentParameter(17, "Icon", (IconType?)IconType.Edit);
            items.AddComponentParameter(18, "HighlightType", (DisplayType?)DisplayType.Neutral);
            // Creating the callback with this as receiver makes the component re-render after the
            // handler completes.
            items.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenEditModal));
            items.AddAttribute(20, "ChildContent", (RenderFragment)(content => content.AddContent(21, "Edit")));
            items.CloseComponent();
            items.OpenComponent<MenuItem>(22);
            items.AddComponentParameter(23, "Icon", (IconType?)IconType.Trash);
            items.AddComponentParameter(24, "HighlightType", (DisplayType?)DisplayType.Neutral);
            items.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAssetMapping));
            // Gives the Delete item its own selected color, unlike Edit.
            items.AddComponentParameter(26, "IsSelectedColorOverride", "text-danger-300");
            items.AddAttribute(27, "ChildContent", (RenderFragment)(content => content.AddContent(28, "Delete")));
            items.CloseComponent();
        }));
        // BuildMenuExpander depends on this capture to reach the Menu that renders it.
        builder.AddComponentReferenceCapture(29, menu => _menu = (Menu)menu);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildMenuExpander(RenderTreeBuilder builder)
    {
        // Uses sequence numbers 30 to 36, separate from the main tree's range.
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "cursor-pointer");
        // Clicking the icon toggles the captured menu's expanded state.
        builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu.ToggleExpand));
        // Stops the click from bubbling to handlers on ancestor elements, so only the toggle
        // reacts.
        builder.AddEventStopPropagationAttribute(33, "onclick", true);
        builder.OpenComponent<Icon>(34);
        builder.AddComponentParameter(35, "Type", IconType.MoreVertical);
        builder.AddComponentParameter(36, "Size", (Size?)Size.Small);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
