/*
 * Offers a searchable dropdown of assets whose cost basis is missing. It filters the global asset
 * list down to the ids flagged in transaction warnings state, and it always includes
 * InitialAssetId. Each option is labeled with its missing-basis impact, formatted in the user's
 * culture, and the options are sorted so the largest impact comes first. Each row is drawn by
 * AssetOption. The chosen asset id is two-way bound to the parent through SelectedAsset and
 * SelectedAssetChanged. While the impact data is not yet loaded, the select is told it is still
 * loading.
 */
using System.Linq.Expressions;
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Assets.Models;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Assets;

public class AssetPicker : StatefulComponent, IDisabled
{
    public const string InputWidth = "min-w-[16rem] max-w-[24rem]";
    public const string InputHeight = "h-9";

    public const string LabelWidth = "w-16";
    public const string LabelHeight = "h-4";

    /// <summary>
    /// Uses the shared input width plus a white background. It is passed to the select as its
    /// wrapper class.
    /// </summary>
    private const string WrapperClass = $"{InputWidth} bg-white";

    /// <summary>
    /// Works as a proxy rather than a field. The getter reads the parameter, and the setter raises
    /// SelectedAssetChanged without awaiting it. The shown value only changes once the parent
    /// passes back a new SelectedAsset.
    /// </summary>
    private string? _selectedAsset
    {
        get => SelectedAsset;
        set => SelectedAssetChanged.InvokeAsync(value);
    }

    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }

    [Inject]
    public required IState<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IStateLoader<TransactionWarningsState> TransactionWarningsState { get; set; }

    [Parameter]
    public string? SelectedAsset { get; set; }

    [Parameter]
    public EventCallback<string?> SelectedAssetChanged { get; set; }

    [Parameter]
    public Expression<Func<string?>>? For { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// Keeps this asset in the options even when it is no longer in the missing-basis id set.
    /// </summary>
    [Parameter]
    public string? InitialAssetId { get; set; }

    /// <summary>
    /// The integer keys are the positions from before sorting, so they do not follow the impact
    /// order. For example, A (impact 5) and B (impact 50) get keys 0 and 1, are sorted to B then A,
    /// and end up as {1: B, 0: A}.
    /// </summary>
    private IDictionary<int, SelectOptionValue<string, AssetMissingBasisImpact>> AssetOptions => 
        AssetsState.Value.Assets
            .Where(asset => TransactionWarningsState.Value.AssetIdsWithMissingBasis.Contains(asset.Key) ||
                            asset.Key.Equals(InitialAssetId))
            .Select((asset, i) =>
            {
                // If there is no impact entry for the asset, TryGetValue leaves missingBasisImpact
                // at its default. GetSelectOptionValue also uses that default for its parameter.
                TransactionWarningsState.Value.MissingBasisImpactForAsset.TryGetValue(asset.Key, out var missingBasisImpact);
                return (i, GetSelectOptionValue(asset.Value, missingBasisImpact), missingBasisImpact);
            })
            .OrderByDescending(asset => asset.Item2.Data?.MissingBasisImpact ?? 0)
            .ToDictionary(asset => asset.i, asset => asset.Item2);

    /// <summary>
    /// Shows "Loading Assets..." when nothing is selected or the selection is itself a
    /// missing-basis asset. Otherwise it shows "Select Asset...".
    /// </summary>
    private string? Placeholder =>
        SelectedAsset is null || TransactionWarningsState.Value.AssetIdsWithMissingBasis.Contains(SelectedAsset)
            ? "Loading Assets..."
            : "Select Asset...";

    /// <summary>
    /// Any loading value other than Loaded counts as still loading.
    /// </summary>
    private bool LoadingOptions => TransactionWarningsState.Value.MissingBasisImpactForAssetLoadingValue != LoadingValue.Loaded;

    /// <summary>
    /// A field identifier is built only when For is supplied, so validation can be tied to the
    /// parent's field.
    /// </summary>
    private FieldIdentifier? AssetFieldIdentifier => For is null
        ? null
        : FieldIdentifier.Create(For);

    private SelectOptionValue<string, AssetMissingBasisImpact> GetSelectOptionValue(Asset asset, BigDecimal missingBasisImpact = default)
    {
        return new SelectOptionValue<string, AssetMissingBasisImpact>()
        {
            DisplayValue = asset.PickerDisplayName,
            DisplaySubValue = (missingBasisImpact > 0.01 ? missingBasisImpact.ToLocalCurrency(IndividualState.Value.CultureInfo) : null) ?? "",
            ImageUrl = asset.LogoUrl ?? AssetsState.Value.GetAsset(asset.Id)?.LogoUrl,
            Value = asset.Id,
            Data = new AssetMissingBasisImpact(asset, missingBasisImpact)
        };
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Select<string, string, AssetMissingBasisImpact>>(0);
        __builder.AddComponentParameter(1, "For", For);
        __builder.AddComponentParameter(2, "CustomFieldIdentifier", AssetFieldIdentifier);
        __builder.AddComponentParameter(3, "Label", "Select asset");
        __builder.AddComponentParameter(4, "CloseIconType", IconType.Dropdown);
        __builder.AddComponentParameter(5, "OpenIconType", IconType.Dropdown);
        __builder.AddComponentParameter(6, "DisplayValueClass", "!text-gray-950");
        __builder.AddComponentParameter(7, "Options", AssetOptions);
        __builder.AddComponentParameter(8, "Placeholder", Placeholder);
        __builder.AddComponentParameter(9, "Disabled", Disabled);
        __builder.AddComponentParameter(10, "Searchable", true);
        __builder.AddComponentParameter(11, "ServerOptionsLoading", LoadingOptions);
        __builder.AddComponentParameter(12, "Class", string.Empty);
        __builder.AddComponentParameter(13, "WrapperClass", WrapperClass);
        __builder.AddComponentParameter(14, "ShowCheckCircle", false);
        __builder.AddComponentParameter(15, "OptionsOuterClass", "min-w-[17rem] !w-fit max-w-full md:max-w-[35rem]");
        __builder.AddComponentParameter(16, "OptionsInnerClass", "!max-h-96");
        // Makes the select draw each option with AssetOption instead of its default row.
        __builder.AddComponentParameter(17, "SelectOptionType", typeof(AssetOption));
        __builder.AddComponentParameter(18, "Size", (Size?)Size.XL);
        // Value, ValueChanged and ValueExpression all go through the _selectedAsset proxy. A pick
        // therefore goes straight out to the parent through SelectedAssetChanged.
        __builder.AddComponentParameter(19, "Value", _selectedAsset);
        __builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<string?>(this, value => _selectedAsset = value));
        __builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<string?>>)(() => _selectedAsset));
        __builder.CloseComponent();
    }
}
