/*
 * Renders a drop-down of the assets that the balance report state lists, resolving each asset id
 * through the global assets state and showing a name, logo, network hint and verified mark for
 * each. The selected value is owned by the parent. The drop-down reads it from SelectedAsset, and
 * a pick is forwarded to SelectedAssetChanged without being stored here. The option list is
 * rebuilt from state on every access, so it follows the report's asset ids without any caching.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.AssetBalanceReport.Components.AssetPicker;

public class AssetPicker : StatefulComponent
{
    /// <summary>
    /// Reads the parameter and, on assignment, only raises SelectedAssetChanged. The shown value
    /// therefore changes only after the parent passes a new SelectedAsset.
    /// </summary>
    private string? _selectedAsset { get => SelectedAsset; set => SelectedAssetChanged.InvokeAsync(value); }

    [Inject] public required IState<AssetsState> AssetsState { get; set; }
    [Inject] public required IStateLoader<AssetBalanceReportState> AssetBalanceReportState { get; set; }
    [Parameter] public string? SelectedAsset { get; set; }
    [Parameter] public EventCallback<string> SelectedAssetChanged { get; set; }
    [Parameter] public Expression<Func<string?>>? For { get; set; }

    /// <summary>
    /// Ids that the assets state cannot resolve are dropped before indexing, so keys stay
    /// contiguous from 0 in AssetIds order. For example, ids [a, b, c] with b unknown give {0: a,
    /// 1: c}.
    /// </summary>
    private IDictionary<int, SelectOptionValue<string, Asset>> AssetOptions =>
        AssetBalanceReportState.Value.AssetIds
            .Select(assetId => AssetsState.Value.GetAsset(assetId))
            .Where(asset => asset is not null)
            .Select((asset, i) => new KeyValuePair<int, SelectOptionValue<string, Asset>>(i, GetSelectOptionValue(asset)))
            .ToDictionary(y => y.Key, y => y.Value);

    /// <summary>
    /// The sub-value "(on &lt;BlockchainId&gt;)" appears only for assets that are not native, not
    /// NFTs and have a blockchain id. Value is the asset Id the picker binds to, and Data carries
    /// the whole asset for the option template.
    /// </summary>
    private static SelectOptionValue<string, Asset> GetSelectOptionValue(Asset asset)
    {
        SelectOptionValue<string, Asset> optionValue = new()
        {
            DisplayValue = asset.PickerDisplayName,
            DisplaySubValue = asset is null || asset.IsNative || asset.BlockchainId is null || asset.IsNft ?
                null : $"(on {asset.BlockchainId})",
            ImageUrl = asset.LogoUrl,
            Value = asset.Id,
            Data = asset,
            ShowVerified = asset.Verified
        };

        return optionValue;
    }

    /// <summary>
    /// Search turns on only above ten options, so exactly ten stays a plain list.
    /// </summary>
    private bool Searchable => AssetOptions.Count > 10;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Select<string, string, Asset>>(0);

        __builder.AddComponentParameter(1, "Options", AssetOptions);
        __builder.AddComponentParameter(2, "For", For);
        __builder.AddComponentParameter(3, "Searchable", Searchable);
        __builder.AddComponentParameter(4, "Placeholder", "Select asset");
        __builder.AddComponentParameter(5, "CloseIconType", IconType.ChevronDown);
        __builder.AddComponentParameter(6, "OpenIconType", IconType.ChevronDown);
        __builder.AddComponentParameter(7, "PlaceholderClass", "!text-gray-950");
        __builder.AddComponentParameter(8, "Label", string.Empty);
        __builder.AddComponentParameter(9, "Class", "min-w-[16rem] max-w-[24rem] bg-white");
        // Each option is drawn with AssetOption, which receives the option data built above.
        __builder.AddComponentParameter(10, "SelectOptionType", typeof(AssetOption));
        __builder.AddComponentParameter(11, "Size", (Size?) Size.md);
        __builder.AddComponentParameter(12, "OptionsOuterClass", "min-w-[17rem] !w-fit max-w-full md:max-w-[30rem]");
        __builder.AddComponentParameter(13, "OptionsInnerClass", "!max-h-96");
        // Value, ValueChanged and ValueExpression all go through _selectedAsset, so a pick reaches
        // the parent's callback through its setter.
        __builder.AddComponentParameter(14, "Value", _selectedAsset);
        __builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _selectedAsset = value));
        __builder.AddComponentParameter(16, "ValueExpression", (Expression<Func<string?>>) (() => _selectedAsset));
        __builder.CloseComponent();
    }
}
