/*
 * Lets the user resolve a ticker symbol to one of several candidate assets, or skip it. When the
 * SelectedTicker parameter changes, it dispatches a Fluxor load request for AssetIds. Once
 * AssetsState reports Loaded, the computed properties derive a sorted non-NFT list, narrow it by
 * address text and blockchain, and build the blockchain select options. Picking an asset or
 * skipping reports a TickerSymbolSelection through SelectedAssetChanged.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Actions.LoadAssets;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers;

// Inside the namespace, so it wins over the DorvoVan.Blockchain namespace.
using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public partial class IndeterminateTickersAssetPanel : ComponentBase
{
    /// <summary>
    /// This value is both the blockchain filter's default and the key of the prepended "All
    /// Blockchains" option, so selecting that option turns the filter off.
    /// </summary>
    private const int AllBlockchainFilterValue = -1;

    private readonly SelectOptionValue<int, SelectOptionData> _selectAllBlockchainsOption = new() { DisplayValue = "All Blockchains", Value = AllBlockchainFilterValue };

    /// <summary>
    /// Holds the ticker whose assets were last requested. OnParametersSet compares against it, and
    /// SkipTooltip displays it.
    /// </summary>
    private string? _selectedTicker;

    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }

    [Inject]
    public IDispatcher Dispatcher { get; set; } = default!;

    [Parameter]
    public required EventCallback<TickerSymbolSelection> SelectedAssetChanged { get; set; }

    [Parameter]
    public string? SelectedAsset { get; set; }

    [Parameter]
    public required string SelectedTicker { get; set; }
    [Parameter]
    public required bool AllowSkip { get; set; }

    [Parameter]
    public required ImmutableHashSet<string> AssetIds { get; set; } = ImmutableHashSet<string>.Empty;

    private string AddressFilterValue { get; set; } = string.Empty;
    private int BlockchainIdFilterValue { get; set; } = AllBlockchainFilterValue;

    /// <summary>
    /// This is recomputed on every access. Assets with a null address are dropped whenever address
    /// text is set, and the match is case-insensitive, so "0xab" keeps an address containing
    /// "0XAB".
    /// </summary>
    private List<Asset> FilteredAssets
    {
        get
        {
            var assetsToFilter = SortedAssets;

            if (!string.IsNullOrEmpty(AddressFilterValue))
            {
                assetsToFilter = assetsToFilter
                    .Where(x => x.BlockchainAddress != null && x.BlockchainAddress
                        .Contains(AddressFilterValue, StringComparison.OrdinalIgnoreCase))
                    .ToList();
            }

            if (BlockchainIdFilterValue != AllBlockchainFilterValue)
            {
                // The int filter is cast back to the enum, so assets without a BlockchainId never
                // match a specific chain.
                assetsToFilter = assetsToFilter.Where(x => x.BlockchainId == (Blockchain)BlockchainIdFilterValue).ToList();
            }

            return assetsToFilter;
        }
    }

    private ISet<Blockchain> BlockchainIds => SortedAssets
        .Where(asset => asset.BlockchainId.HasValue)
        .Select(asset => asset.BlockchainId!.Value)
        .ToHashSet();

    /// <summary>
    /// The list stays empty until loading finishes. The property pattern also drops ids that
    /// GetAsset resolves to null. Verified assets come first because false sorts before true, then
    /// by ascending Rank, with a missing rank treated as int.MaxValue. For example, verified rank
    /// 5, then verified without a rank, then unverified rank 1.
    /// </summary>
    private List<Asset> SortedAssets => AssetsState.Value.LoadingValue != LoadingValue.Loaded
        ? new List<Asset>() : AssetIds
            .Select(id => AssetsState.Value.GetAsset(id))
            .Where(asset => asset is { IsNft: false })
            .OrderBy(asset => asset is { Verified: false })
            .ThenBy(asset => asset?.Rank ?? int.MaxValue)
            .ToList();

    /// <summary>
    /// With no chains this returns no options at all, not even "All". Otherwise the chains are
    /// sorted by name, with "All" placed first.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> BlockchainOptions => BlockchainIds
        .Any()
        ? BlockchainIds
            .Select(a => new SelectOptionValue<int, SelectOptionData>
            {
                DisplayValue = a.ToString(),
                Value = (int)a,
                ImageUrl = a.GetIconUrl()
            })
            .OrderBy(p => p.DisplayValue)
            .Prepend(_selectAllBlockchainsOption)
            .ToDictionary(o => o.Value, o => o)
        : new Dictionary<int, SelectOptionValue<int, SelectOptionData>>();

    private string SkipTooltip => $"Skip all transactions involving {_selectedTicker}";
    
    /// <summary>
    /// The link is the chain's base link with the address appended. It is null if the chain, the
    /// address or a base link for that chain is missing.
    /// </summary>
    private static string? GetBlockExplorerUrl(Asset asset)
    {
        var blockchainId = (int?)asset.BlockchainId;

        return blockchainId.HasValue && asset.BlockchainAddress != null &&
               Common.Transactions.Constants.BlockchainAddressExplorerLinks.ContainsKey(blockchainId.Value)
            ? Common.Transactions.Constants.BlockchainAddressExplorerLinks[blockchainId.Value] + asset.BlockchainAddress
            : null;
    }

    private void HandleAssetChanged(string? assetId)
    {
        // A null id is not reported to the parent.
        if (assetId == null)
        {
            return;
        }
        
        SelectedAssetChanged.InvokeAsync(new TickerSymbolSelection(assetId, false));
    }

    private void LoadAssets(IImmutableSet<string> assetIds)
    {
        Dispatcher.Dispatch(new LoadAssetsActionRequest
        {
            AssetIds = assetIds
        });
    }

    private void ResetFilters()
    {
        BlockchainIdFilterValue = AllBlockchainFilterValue;
        AddressFilterValue = string.Empty;
    }

    private void SkipTickerSymbol()
    {
        // Skipping sends an empty asset id with the skip flag set.
        SelectedAssetChanged.InvokeAsync(new TickerSymbolSelection(string.Empty, true));
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // Blazor runs this on every parent render, and the check reloads only when the ticker
        // changes. A change to AssetIds alone does not trigger a load.
        if (_selectedTicker == SelectedTicker)
        {
            return;
        }

        _selectedTicker = SelectedTicker;

        LoadAssets(AssetIds);
    }
}
