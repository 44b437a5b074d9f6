/*
 * Renders one editable row with an asset picker and an amount input, both bound directly to the
 * Row parameter object. Amount edits update Row.Amount and raise OnRowChanged, while asset picks
 * only set Row.Asset. The picker sits inside a BoundingClientRectProvider, so its dropdown width
 * follows the measured width of the row. Its Actions slot holds an EditForm whose checkbox value
 * drives the picker's UseCache. When IsFiat is set, initialization preselects the fiat currency
 * from the injected Fluxor state and turns off both bounds measuring and the only-my-assets
 * filter.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Components.Common.BoundingClientRectProvider;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public class AddPositionRecord : StatefulComponent
{
    [Inject]
    public required IState<IndividualState> IndividualState { get; set; }

    [Parameter]
    public required TRecord Row { get; set; } = new();

    [Parameter]
    public string AssetLabel { get; set; } = "Asset";

    [Parameter]
    public string InputLabel { get; set; } = "Amount";

    [Parameter]
    public string InputDescription { get; set; } = "Number of coins";

    [Parameter]
    public EventCallback<TRecord> OnRowChanged { get; set; }

    [Parameter]
    public bool? IsFiat { get; set; }

    /// <summary>
    /// Filled by the capture on the row div. The capture runs when the render is applied, so the
    /// first render passes a default reference to the provider.
    /// </summary>
    private ElementReference _rowRef;
    private AssetPicker<string?>? _assetPicker;
    /// <summary>
    /// OnlyMyAssets starts true, so the picker begins with UseCache on.
    /// </summary>
    private AssetForm _assetCheckboxModel = new();
    private string _searchTerm = string.Empty;
    private bool _shouldCalculateBounds = true;
    private const string AssetPickerOuterClass = "rounded flex-1 my-1 w-full md:w-0 flex flex-col md:w-88 xl:w-96";
    private const string AmountOuterClass = "my-1 w-full flex-1 flex flex-col md:w-88 xl:w-96";

    private async Task HandleAmountChanged(string? val)
    {
        // A null value is stored as an empty string, so this handler never makes Row.Amount null.
        Row.Amount = val ?? string.Empty;
        await OnRowChanged.InvokeAsync(Row);
    }

    private void HandleAssetChanged(string? val)
    {
        // Raises no OnRowChanged; the parent sees the new asset only through the shared Row
        // object.
        Row.Asset = val;
    }

    private void HandleSearchChanged(string searchTerm)
    {
        _searchTerm = searchTerm;
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Any non-null IsFiat, false included, takes the fiat path below; null leaves a plain
        // asset row.
        if (IsFiat is null)
        {
            return;
        }

        // Prefills the search with the currency name and selects its asset id. The filter is
        // switched off, so the picker gets UseCache false.
        _searchTerm = IndividualState.Value.FiatCurrency.Name;
        _assetCheckboxModel.OnlyMyAssets = false;
        _shouldCalculateBounds = false;
        HandleAssetChanged(IndividualState.Value.FiatCurrency.AssetId);
        // Queues a re-render without awaiting it, so the preset values show.
        _ = InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col w-full pt-2");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex flex-col md:flex-row md:space-x-8 w-full");
        builder.AddElementReferenceCapture(4, value => _rowRef = value);

        builder.OpenComponent<BoundingClientRectProvider>(5);
        builder.AddComponentParameter(6, "ElementReference", _rowRef);
        builder.AddComponentParameter(7, "ShouldCalculateBounds", _shouldCalculateBounds);
        // The provider calls this fragment with the measured rectangle, which becomes the picker's
        // DropdownWidth.
        builder.AddAttribute(8, "ChildContent",
            (RenderFragment<DOMRect>)(boundingClientRect => pickerBuilder => RenderAssetPicker(pickerBuilder, boundingClientRect)));
        builder.CloseComponent();

        // Sequence numbers continue after those used by the helper methods (9 to 32), so each
        // source position keeps one fixed number.
        builder.AddMarkupContent(33, "\n        ");

        builder.OpenComponent<Input>(34);
        builder.AddComponentParameter(35, "Value", Row.Amount);
        builder.AddComponentParameter(36, "ValueExpression", (Expression<Func<string>>)(() => Row.Amount));
        builder.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<string?>(this, HandleAmountChanged));
        builder.AddComponentParameter(38, "For", (Expression<Func<string>>)(() => Row.Amount));
        builder.AddComponentParameter(39, "Label", InputLabel);
        builder.AddComponentParameter(40, "Placeholder", InputDescription);
        builder.AddComponentParameter(41, "InputMode", InputMode.Decimal);
        builder.AddComponentParameter(42, "DebounceInterval", 200d);
        builder.AddComponentParameter(43, "OuterClass", AmountOuterClass);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }

    private void RenderAssetPicker(RenderTreeBuilder builder, DOMRect? boundingClientRect)
    {
        builder.OpenComponent<AssetPicker<string?>>(9);
        builder.AddComponentParameter(10, "Value", Row.Asset);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string?>(this, HandleAssetChanged));
        builder.AddComponentParameter(12, "ValueExpression", (Expression<Func<string?>>)(() => Row.Asset));
        builder.AddComponentParameter(13, "Label", AssetLabel);
        builder.AddComponentParameter(14, "Searchable", true);
        // With no rectangle yet, null is passed as the width.
        builder.AddComponentParameter(15, "DropdownWidth", boundingClientRect?.Width);
        builder.AddComponentParameter(16, "OuterClass", AssetPickerOuterClass);
        builder.AddComponentParameter(17, "UseCache", _assetCheckboxModel.OnlyMyAssets);
        builder.AddComponentParameter(18, "SearchTerm", _searchTerm);
        builder.AddComponentParameter(19, "OnSearchTermChange", EventCallback.Factory.Create<string>(this, HandleSearchChanged));
        builder.AddComponentParameter(20, "IsFiat", IsFiat);
        builder.AddComponentParameter(21, "Actions", (RenderFragment)RenderAssetFilter);
        // Kept so the filter checkbox can read the picker's loading state.
        builder.AddComponentReferenceCapture(32, value => _assetPicker = (AssetPicker<string?>)value);
        builder.CloseComponent();
    }

    private void RenderAssetFilter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(22);
        builder.AddComponentParameter(23, "Model", _assetCheckboxModel);
        builder.AddAttribute(24, "ChildContent", (RenderFragment<EditContext>)(context => RenderOnlyMyAssetsCheckbox));
        builder.CloseComponent();
    }

    private void RenderOnlyMyAssetsCheckbox(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Checkbox>(25);
        builder.AddComponentParameter(26, "Label", "Show only my assets");
        // Before the picker reference is captured, this compares null to Loading, so the checkbox
        // starts enabled.
        builder.AddComponentParameter(27, "Disabled", _assetPicker?.LoadingValue == LoadingValue.Loading);
        builder.AddComponentParameter(28, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(29, "Value", _assetCheckboxModel.OnlyMyAssets);
        builder.AddComponentParameter(30, "ValueChanged",
            EventCallback.Factory.Create<bool>(this, value => _assetCheckboxModel.OnlyMyAssets = value));
        builder.AddComponentParameter(31, "ValueExpression", (Expression<Func<bool>>)(() => _assetCheckboxModel.OnlyMyAssets));
        builder.CloseComponent();
    }

    public class AssetForm
    {
        public bool OnlyMyAssets { get; set; } = true;
    }
}
