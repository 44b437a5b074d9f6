using DorvoVan.UI.API.Clients.AssetService;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Asset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;

/// <summary>
/// An asset picker component.
/// </summary>
public abstract class AssetPickerBase<T> : StatefulComponent
{
    /// <inheritdoc cref="AssetsState"/>
    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }

    /// <inheritdoc cref="IDispatcher"/>
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// The selected asset.
    /// </summary>
    [Parameter]
    public T SelectedAsset { get; set; }
    
    /// <summary>
    /// The event callback that is invoked when the selected asset changes.
    /// </summary>
    [Parameter]
    public EventCallback<T> SelectedAssetChanged { get; set; }

    /// <summary>
    /// Map the asset to a select option value.
    /// </summary>
    /// <param name="asset">The asset to map.</param>
    /// <returns>The select option value.</returns>
    protected SelectOptionValue<string, Asset> GetSelectOptionValue(Asset asset)
        => new()
        {
            DisplayValue = asset.PickerDisplayName,
            DisplaySubValue = GetAssetOptionSubValue(asset),
            ImageUrl = asset.LogoUrl ?? AssetsState.Value.GetAsset(asset.Id)?.LogoUrl,
            Value = asset.Id,
            Data = asset,
            ShowVerified = asset.Verified
        };

    /// <summary>
    /// Non-NFT tokens off their native chain show their chain, as in "(on X)". NFT collections
    /// without a token id show their address, shortened when over 16 characters: a 42-character
    /// address becomes its first 6, "..." and its last 4, 13 characters in all.
    /// </summary>
    private static string? GetAssetOptionSubValue(Asset asset) =>
        asset switch
        {
            { IsNative: false, BlockchainId: not null } _ when asset.IsNft is false => $"(on {asset.BlockchainId.ToString()})",
            { IsNft: true, BlockchainAddress: not null } _ when asset.TokenId is null => $"{(asset.BlockchainAddress.Length > 16
                ? $"{asset.BlockchainAddress[..6]}...{asset.BlockchainAddress[^4..]}"
                : asset.BlockchainAddress)}",
            _ => null
        };

    /// <summary>
    /// The state of the asset picker.
    /// </summary>
    public LoadingValue LoadingValue { get; private set; } = LoadingValue.Loaded;
    
    protected Dictionary<int, SelectOptionValue<string, Asset>> _assetOptions = new();

    /// <summary>
    /// Loads a set of assets to select from.
    /// </summary>
    /// <param name="searchTerm">The search term to filter the assets by.</param>
    /// <param name="isFiat">Whether or not the asset is a fiat currency.</param>
    protected async Task LoadOptions(string searchTerm, bool? isFiat = null)
    {
        LoadingValue = LoadingValue.Loading;

        var request = new LoadAssetsActionRequest
        {
            Query = searchTerm,
            Ranked = isFiat.HasValue switch
            {
                true => RankFilter.GreaterOrEqual,
                _ => RankFilter.Greater
            },
            IsFiat = isFiat,
            Result = new TaskCompletionSource<IReadOnlyCollection<Asset>>()
        };

        Dispatcher.Dispatch(request);

        // This completes only when whatever handles the dispatched request sets the result on this
        // source.
        var assetOptions = await request.Result.Task;

        // Keys are the result positions 0 to n-1, so the options keep the order in which the
        // search returned them.
        _assetOptions = assetOptions
            .Select((asset, i) => new { key = i, value = GetSelectOptionValue(asset) })
            .ToDictionary(y => y.key, y => y.value);
        LoadingValue = LoadingValue.Loaded;

        AddSelectedAssetToOptions();
        // This rerenders through the component's dispatcher, since the code resumes after an
        // await.
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Adds the selected asset to the asset options.
    /// This is required because the dropdown options library that we use will not render the selected value if it is not contained in the available options.
    /// This occurs when the selected asset is too coincidentally specific for the search result to return it as part of the result set.
    /// For example, if the selected asset is "Cardano", and the user is searching for "Ethereum", the selected asset will not be included in the search result.
    /// Therefore, we need to manually include it.
    /// </summary>
    private void AddSelectedAssetToOptions()
    {
        // Only a string id can be looked up in the asset store, so pickers whose T is not string
        // never get the selected asset re-added.
        if (SelectedAsset is null || SelectedAsset.GetType() != typeof(string))
            return;
        
        var selectedAssetId = (string)Convert.ChangeType(SelectedAsset, typeof(string));
        
        // The selected id may be missing from the loaded store, or stored as null; the options are
        // then left as the search returned them.
        if (!AssetsState.Value.Assets.TryGetValue(selectedAssetId, out var selectedAsset) || selectedAsset is null)
            return;

        var option = GetSelectOptionValue(selectedAsset);

        // This is appended after the search results, keyed by the current count, so the keys stay
        // contiguous from zero. It is skipped when an equal option is already among the results.
        if (!_assetOptions.ContainsValue(option))
            _assetOptions.Add(_assetOptions.Count, option);
    }
}
