/*
 * Renders an asset dropdown inside an EditForm, with an "All Assets" entry first and one entry per
 * asset in the Assets parameter. The selection is not stored here: SelectedAsset comes from the
 * parent, and the Select's change is forwarded straight to ValueChanged. The parent must therefore
 * feed the new value back for the shown choice to update. Logos fall back to the global assets
 * store when an asset has none of its own. Search is turned on only for longer lists.
 */
using System;
using System.Collections.Immutable;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details.Filters;

public class AssetsFilter : StatefulComponent
{
    [Inject]
    public IState<AssetsState> AssetsState { get; set; } = default!;

    /// <summary>
    /// Populates dropdown options.
    /// </summary>
    [Parameter]
    public IImmutableSet<Asset> Assets { get; set; } = ImmutableHashSet<Asset>.Empty;

    /// <summary>
    /// Ten assets leave search off; eleven turn it on.
    /// </summary>
    private bool Searchable => Assets.Count > 10;

    /// <summary>
    /// A null placeholder is prepended so that index 0 maps to the default option and the assets
    /// take keys 1 to n in the set's enumeration order; the null never reaches
    /// GetSelectOptionValue. For example, two assets give key 0 for "All Assets" with an empty
    /// value, then keys 1 and 2. The dictionary is rebuilt on every access.
    /// </summary>
    private Dictionary<int, SelectOptionValue<string, SelectOptionData>> AssetOptions => Assets
        .Prepend(null!)
        .Select((asset, index) => new
        {
            key = index,
            value = index == 0
                ? _defaultOptionValue
                : GetSelectOptionValue(asset)
        })
        .ToDictionary(o => o.key, o => o.value);

    /// <summary>
    /// When the asset has no LogoUrl, the same id is looked up in AssetsState; if that asset is
    /// missing or also has no logo, ImageUrl ends up null.
    /// </summary>
    private SelectOptionValue<string, SelectOptionData> GetSelectOptionValue(Asset asset)
    {
        var optionValue = new SelectOptionValue<string, SelectOptionData>
        {
            DisplayValue = asset.PickerDisplayName,
            ImageUrl = asset.LogoUrl ?? AssetsState.Value.GetAsset(asset.Id)?.LogoUrl, // Try to use image from multi-asset if possible
            Value = asset.Id,
        };

        return optionValue;
    }

    /// <summary>
    /// SelectedAsset is the string identifier of the currently selected asset.
    /// Value will be empty when filter is un-selected
    /// </summary>
    [Parameter]
    public string SelectedAsset { get; set; } = default!;

    /// <summary>
    /// Emitted when the user selects an asset from the dropdown.
    /// Emitted value is either the identifier of the selected asset or empty for 'All Assets'
    /// that is the option to unselect the filter
    /// </summary>
    [Parameter]
    public EventCallback<string> ValueChanged { get; set; }

    private string OuterClass => "w-48 xl:w-56 min-w-fit md:min-w-max";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, nameof(EditForm.Model), _formModel);
        builder.AddAttribute(2, nameof(EditForm.ChildContent), (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenComponent<Select<string, string, SelectOptionData>>(3);
            formBuilder.AddComponentParameter(4, "Options", AssetOptions);
            formBuilder.AddComponentParameter(5, "Value", SelectedAsset);
            // Wraps the parent's callback with this component as receiver, so the chosen id, or an
            // empty string for "All Assets", passes through unchanged.
            formBuilder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<string>(this, ValueChanged));
            // The Select receives an expression pointing at SelectedAsset, which form inputs use
            // to identify the field they edit.
            formBuilder.AddComponentParameter(7, "ValueExpression", (Expression<Func<string>>)(() => SelectedAsset));
            formBuilder.AddComponentParameter(8, "Searchable", Searchable);
            formBuilder.AddComponentParameter(9, "Disabled", false);
            formBuilder.AddComponentParameter(10, "OuterClass", OuterClass);
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Its empty-string value is what clears the filter, matching the empty SelectedAsset that
    /// means no asset is selected.
    /// </summary>
    private SelectOptionValue<string, SelectOptionData> _defaultOptionValue = new()
    {
        DisplayValue = "All Assets",
        Value = string.Empty
    };

    /// <summary>
    /// EditForm needs a model, but nothing is bound to this empty one; the values flow through
    /// parameters instead.
    /// </summary>
    private FormModel _formModel { get; set; } = new FormModel();

    private class FormModel;
}
