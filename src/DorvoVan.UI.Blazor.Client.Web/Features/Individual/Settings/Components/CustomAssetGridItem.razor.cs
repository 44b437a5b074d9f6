/*
 * Renders one row for a user's custom asset, looked up by AssetId in the user-scoped part of the
 * assets store, showing its ticker and display name next to a menu with a single Edit item. Edit
 * opens CustomAssetModal with the current asset, using AssetMapModal's modal options. The modal's
 * result is awaited but not read here, and nothing is dispatched from this component after it
 * closes. As in the asset-map row, the Menu is captured into a field so the expander icon can
 * toggle it.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.AssetMapModal;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.CustomAssetModal;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Components;

public class CustomAssetGridItem : StatefulComponent
{
    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree; BuildMenuExpander binds its click to
    /// this menu.
    /// </summary>
    private Menu _menu;
    
    [Inject] public required IModalService ModalService { get; set; }
    [Inject] public required Fluxor.IState<AssetsState> AssetsState { get; set; }
    [Parameter] public required string AssetId { get; set; }

    /// <summary>
    /// Returns null instead of throwing when the store has no user-scoped asset under AssetId.
    /// </summary>
    private UserScopedAsset? UserScopedAsset => !AssetsState.Value.UserScopedAssets.ContainsKey(AssetId) ? null : AssetsState.Value.UserScopedAssets[AssetId];

    private async Task OpenEditModal()
    {
        // With no matching asset the Edit click does nothing, so the modal never receives a null
        // asset.
        if (UserScopedAsset == null)
        {
            return;
        }
        
        // The whole UserScopedAsset is passed to the modal as the value being edited.
        var parameters = new CustomAssetParameters("Edit Asset", "Edit a custom asset for your account.", UserScopedAsset);
        // Reuses AssetMapModal's options, so both modals get the same overflow and transform
        // settings.
        await ModalService.Show<CustomAssetModal, CustomAssetParameters, CustomAssetResult>(parameters, AssetMapModal.ModalOptions);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-row justify-between items-center rounded-sm border p-3");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-wrap");
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "text-base text-gray-950 mr-2");
        // When the asset is missing this adds null content, leaving the ticker div empty.
        builder.AddContent(6, UserScopedAsset?.TickerSymbol);
        builder.CloseElement();
        if (UserScopedAsset != null)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "text-base text-gray-800");
            builder.AddContent(9, UserScopedAsset?.DisplayName);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.OpenComponent<Menu>(10);
        // The expanded flag is ignored; the same icon renders in both states.
        builder.AddAttribute(11, "Expander", (RenderFragment<bool>)(expanded => BuildMenuExpander));
        builder.AddAttribute(12, "Items", (RenderFragment)(items =>
        {
            items.OpenComponent<MenuItem>(13);
            items.AddComponentParameter(14, "Icon", (IconType?)IconType.Edit);
            items.AddComponentParameter(15, "HighlightType", (DisplayType?)DisplayType.Neutral);
            items.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenEditModal));
            items.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(18, "Edit")));
            items.CloseComponent();
        }));
        // Lets BuildMenuExpander reach the Menu that renders the expander.
        builder.AddComponentReferenceCapture(19, menu => _menu = (Menu)menu);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildMenuExpander(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "cursor-pointer");
        // The icon click toggles the captured menu's expanded state.
        builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu.ToggleExpand));
        // Keeps the icon click from reaching ancestor click handlers.
        builder.AddEventStopPropagationAttribute(23, "onclick", true);
        builder.OpenComponent<Icon>(24);
        builder.AddComponentParameter(25, "Type", IconType.MoreVertical);
        builder.AddComponentParameter(26, "Size", (Size?)Size.Small);
        builder.CloseComponent();
        builder.CloseElement();
    }
}
