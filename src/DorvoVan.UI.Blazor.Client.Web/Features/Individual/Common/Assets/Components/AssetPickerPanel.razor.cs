/*
 * Shows a selectable list of assets that narrows as the user types a search term or turns on an
 * "only my assets" toggle. On start the list is filled through the base LoadOptions using the
 * current search term. Each real change to the term or the toggle goes through HandleInputChange.
 * With the toggle on, the list is rebuilt in memory from the loaded asset state; with it off,
 * options are reloaded through LoadOptions. The panel also shows a spinner while assets load and
 * can build block-explorer links.
 */
using Fluxor;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Client.Web.Common.Transactions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using LoadingValue = DorvoVan.UI.State.Infrastructure.Loading.Models.LoadingValue;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;

public partial class AssetPickerPanel : AssetPickerBase<string>
{
	[Inject]
	public required IJSRuntimeService JSRuntimeService { get; set; }
	
	[Inject] 
	public required IStateLoader<TransactionsFilterDataState> TransactionsFilterDataState { get; set; }

	private string SearchTerm { get; set; } = string.Empty;
	private bool OnlyMyAssets { get; set; }

	private string AssetListClasses => "flex flex-col space-y-2 mb-5 overflow-y-auto pt-1 px-1 transition-max-height ease-in-out duration-400 " + AssetListHeightClasses;

	/// <summary>
	/// An empty option set collapses the list to zero height, so the max-height transition animates
	/// it open and closed.
	/// </summary>
	private string AssetListHeightClasses => _assetOptions.Any() ? "max-h-64" : "max-h-0";

	/// <summary>
	/// If the term is unchanged, the method returns early so the options are not rebuilt or
	/// reloaded.
	/// </summary>
	private async Task HandleSearchChanged(string searchTerm)
	{
		if (SearchTerm == searchTerm)
		{
			return;
		}
		
		SearchTerm = searchTerm;
		await HandleInputChange();
	}
	
	private async Task HandleOnlyMyAssetsChanged(bool value)
	{
		if (OnlyMyAssets == value)
		{
			return;
		}
		
		OnlyMyAssets = value;
		await HandleInputChange();
	}
	
	/// <summary>
	/// With the toggle on, an asset is kept if its display name contains the term, ignoring case
	/// under the current culture (an empty term matches every asset), and its id is in the
	/// transaction filter's asset ids or in the user-scoped assets. Kept assets are sorted by name
	/// and keyed by position 0, 1, 2 and so on.
	/// </summary>
	private async Task HandleInputChange()
	{
		if (OnlyMyAssets)
		{
			_assetOptions = AssetsState.Value.Assets.Values
				.Where(asset => string.IsNullOrEmpty(SearchTerm) || asset.PickerDisplayName.Contains(SearchTerm, StringComparison.CurrentCultureIgnoreCase))
				.Where(asset => TransactionsFilterDataState.Value.AssetIds.Contains(asset.Id) || AssetsState.Value.UserScopedAssets.ContainsKey(asset.Id))
				.OrderBy(o => o.PickerDisplayName)
				.Select((asset, i) => new { i, value = GetSelectOptionValue(asset) })
				.ToDictionary(y => y.i, y => y.value)!;

			return;
		}

		await LoadOptions(SearchTerm);
	}
	
    /// <summary>
    /// Renders nothing unless the asset state is Loading.
    /// </summary>
    private RenderFragment RenderLoadingIcon() => builder =>
    {
	    if (AssetsState.Value.LoadingValue != LoadingValue.Loading)
		    return;
	    
        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(0);
        builder.AddAttribute(1, "Spin", true);
        builder.AddAttribute(2, "Type", IconType.Loader);
        builder.AddAttribute(3, "Size", Size.Medium);
        builder.AddAttribute(4, "Class", "mr-4");
        builder.CloseComponent();
    };

    /// <summary>
    /// Returns null if the blockchain id or address is missing, or if no explorer link is known for
    /// that id. Otherwise it appends the address to the link prefix.
    /// </summary>
    private static string GetBlockExplorerUrl(Asset asset)
    {
	    var blockchainId = (int?) asset.BlockchainId;
	    
        if (blockchainId.HasValue == false || asset.BlockchainAddress == null || Transactions.Constants.BlockchainAddressExplorerLinks.ContainsKey(blockchainId.Value) == false)
            return null;
        
        return Transactions.Constants.BlockchainAddressExplorerLinks[blockchainId.Value] + asset.BlockchainAddress;
    }

    private void OpenIntercom()
    {
        JSRuntimeService.SetIntercomSpace("home");
    }

    /// <summary>
    /// Base initialization runs first, then options are loaded for the starting empty search term.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await LoadOptions(SearchTerm);
    }
}
