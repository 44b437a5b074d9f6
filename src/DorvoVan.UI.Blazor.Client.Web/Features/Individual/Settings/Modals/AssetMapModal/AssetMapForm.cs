/*
 * A Blazor component that lets the user edit a ticker symbol, an asset and a set of platforms,
 * with its render tree built in C# instead of markup. OnInitialized seeds a FormModel from the
 * Initial* parameters and wraps it in one EditContext. BuildRenderTree passes that context to an
 * EditForm, whose content holds a FluentValidation validator, the ticker input, the asset and
 * platform pickers sized by a BoundingClientRectProvider, and Cancel and Save buttons. Platform
 * options are rebuilt on each render from account and platform state, with an "All Platforms"
 * sentinel first, and OnSelectionChanged keeps that sentinel apart from real platform ids.
 */
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Blazored.FluentValidation;
using DorvoVan.UI.Blazor.Components.Common.BoundingClientRectProvider;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Modals.AssetMapModal;

public class AssetMapForm : ComponentBase
{
    [Inject]
    public required IState<AssetsState> AssetsState { get; set; }
    
    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }
    
    [Inject]
    public required IStateLoader<PlatformsState> PlatformsState { get; set; }
    
    [Parameter]
    public string? InitialAssetId { get; set; }
    
    [Parameter]
    public string? InitialAlternateTickerSymbol { get; set; }
    
    [Parameter]
    public List<int>? InitialPlatformIds { get; set; }
    
    [Parameter]
    public EventCallback OnCancel { get; set; }

    [Parameter]
    public EventCallback<FormModel> OnSubmit { get; set; }
    
    [Parameter, EditorRequired]
    public required ElementReference ParentElementReference { get; set; }
    
    /// <summary>
    /// Toggled by the checkbox in the asset picker's Actions slot and passed to that picker as
    /// UseCache.
    /// </summary>
    public bool OnlyMyAssets { get; set; }

    private EditContext _context = null!;
    private FormModel _formModel = null!;

    /// <summary>
    /// Read on every render to disable Save, so each render calls _context.Validate() and runs full
    /// validation; the explicit empty checks also block Save when validation passes.
    /// </summary>
    private bool FormIsInvalid => !_context.Validate() || string.IsNullOrEmpty(_formModel.Asset) || string.IsNullOrEmpty(_formModel.TickerSymbol);

    /// <summary>
    /// Joins account platform ids with the initial ids and removes duplicates, so an already saved
    /// platform stays selectable even with no account on it; accounts on 3, 3 and 5 plus initial
    /// [5, 7] give [3, 5, 7].
    /// </summary>
    private List<int> UserPlatformIds =>
        AccountsState.Value.Accounts.Values!
            .Select(static a => a.PlatformId)
            .Concat(InitialPlatformIds ?? [])
            .Distinct()
            .ToList();
    
    /// <summary>
    /// Ids not found in PlatformsState are dropped, so this can hold fewer entries than
    /// UserPlatformIds; if 7 is unknown, only 3 and 5 remain.
    /// </summary>
    private Dictionary<int, Platform> UserPlatforms =>
        UserPlatformIds
            .Select(pId => PlatformsState.Value.Platforms.GetValueOrDefault(pId))
            .Where(static p => p is not null)
            .ToDictionary(static o => o!.Id, static o => o!);
    /// <summary>
    /// Sentinel id meaning every platform; it never maps to a real platform in this component.
    /// </summary>
    public const int AllPlatformValue = -1;
    /// <summary>
    /// The sentinel option is prepended and every option is keyed by its value, so a platform whose
    /// Id equals AllPlatformValue would make ToDictionary throw on the duplicate key.
    /// </summary>
    private Dictionary<int, SelectOptionValue<int, SelectOptionData>> PlatformOptions =>
        UserPlatforms
            .Select(
                static a =>
                    new SelectOptionValue<int, SelectOptionData>
                    {
                        DisplayValue = a.Value.Name, Value = a.Key, ImageUrl = a.Value.IconUrl
                    })
            .Prepend(_selectAllPlatformsOption)
            .ToDictionary(static o => o.Value, static o => o);

    /// <summary>
    /// Records whether the sentinel was selected before the current change, which lets
    /// OnSelectionChanged tell "sentinel just picked" from "real platform added on top of the
    /// sentinel".
    /// </summary>
    private bool _isAllPlatformsSelected;

    private void OnSelectionChanged(List<int>? items)
    {
        // Sentinel was already selected and the user added a real platform: keep the real ones.
        // From [-1], picking 3 gives items [-1, 3] and Platforms [3].
        if (items?.Contains(AllPlatformValue) is true && _isAllPlatformsSelected is true)
        {
            _formModel.Platforms = items;
            // Removes the sentinel from the same list instance the Select passed in.
            _formModel.Platforms?.Remove(AllPlatformValue);
            _isAllPlatformsSelected = false;
            return;
        }
        
        // Collapse to the sentinel when nothing is selected, when every user platform is selected,
        // or when the sentinel was just picked over real ones. With two user platforms, picking 3
        // then 5 gives [3, 5], count 2, so Platforms becomes [-1].
        if (items is null || items.Count == 0 ||
            items.Count == UserPlatforms.Count ||
            items.Contains(AllPlatformValue) && _isAllPlatformsSelected is false)
        {
            _formModel.Platforms = [AllPlatformValue];
            _isAllPlatformsSelected = true;
            return;
        }
        
        // Only real platform ids remain, and not all of them.
        _formModel.Platforms = items;
        _isAllPlatformsSelected = false;
    }

    /// <summary>
    /// Hands over the live model instance, so the receiver sees the current field values.
    /// </summary>
    private void OnSubmitClick() => OnSubmit.InvokeAsync(_formModel);

    protected override void OnInitialized()
    {
        // With no initial platform ids, the form starts on the sentinel, meaning all platforms.
        _formModel = new FormModel
        {
            Asset = InitialAssetId, 
            TickerSymbol = InitialAlternateTickerSymbol, 
            Platforms = InitialPlatformIds ?? [AllPlatformValue]
        };

        // Without this flag, the first real pick would be read as a fresh sentinel pick and
        // collapse back to [-1].
        if (_formModel.Platforms.Contains(AllPlatformValue))
        {
            _isAllPlatformsSelected = true;
        }
        
        // Created once after the model exists; FormIsInvalid and the EditForm share this instance,
        // so validation state stays in one place.
        _context = new EditContext(_formModel);

        base.OnInitialized();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "EditContext", _context);
        // The EditContext argument is ignored because the content reads _context and _formModel
        // directly.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(_ => RenderFormContent));
        builder.CloseComponent();
    }

    private void RenderFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<FluentValidationValidator>(3);
        builder.CloseComponent();

        builder.OpenComponent<Input>(5);
        builder.AddComponentParameter(6, "Label", "Ticker Symbol");
        builder.AddComponentParameter(7, "Placeholder", "Symbol...");
        // For and ValueExpression both point at TickerSymbol so validation messages for that field
        // bind to this input.
        builder.AddComponentParameter(8, "For", (Expression<Func<string?>>)(() => _formModel.TickerSymbol));
        builder.AddComponentParameter(9, "Value", _formModel.TickerSymbol);
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _formModel.TickerSymbol = value));
        builder.AddComponentParameter(11, "ValueExpression", (Expression<Func<string?>>)(() => _formModel.TickerSymbol));
        builder.CloseComponent();

        builder.OpenComponent<BoundingClientRectProvider>(13);
        builder.AddComponentParameter(14, "ElementReference", ParentElementReference);
        builder.AddComponentParameter(15, "ShouldCalculateBounds", true);
        // The provider measures ParentElementReference and passes the resulting DOMRect to
        // RenderPickers on each render.
        builder.AddAttribute(16, "ChildContent", (RenderFragment<DOMRect>)(boundingClientRect => pickerBuilder => RenderPickers(pickerBuilder, boundingClientRect)));
        builder.CloseComponent();

        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "flex justify-end pt-2");

        builder.OpenComponent<Button>(44);
        builder.AddComponentParameter(45, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(46, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(47, "Class", "mr-2");
        builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
        builder.AddAttribute(49, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(50, "Cancel")));
        builder.CloseComponent();

        builder.OpenComponent<Button>(52);
        builder.AddComponentParameter(53, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(54, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(55, "ButtonType", ButtonType.Submit);
        // Re-evaluated on every render, so Save turns on once the model passes validation.
        builder.AddComponentParameter(56, "Disabled", FormIsInvalid);
        builder.AddComponentParameter(57, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmitClick));
        builder.AddAttribute(58, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(59, "Save")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderPickers(RenderTreeBuilder builder, DOMRect? boundingClientRect)
    {
        builder.OpenComponent<AssetPicker<string>>(17);
        builder.AddComponentParameter(18, "Label", "Asset");
        // The picker's all option is offered only when the form was opened with an initial asset
        // id.
        builder.AddComponentParameter(19, "AllowAllOption", InitialAssetId != null);
        builder.AddComponentParameter(20, "UseCache", OnlyMyAssets);
        builder.AddComponentParameter(21, "ShowVirtualAssets", true);
        // Null until the parent's bounds are measured.
        builder.AddComponentParameter(22, "MaxHeight", boundingClientRect?.Width);
        builder.AddComponentParameter(23, "Value", _formModel.Asset);
        builder.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _formModel.Asset = value));
        // The "only my assets" checkbox is shown inside the picker's Actions area.
        builder.AddAttribute(25, "Actions", (RenderFragment)RenderOnlyMyAssetsCheckbox);
        builder.CloseComponent();

        builder.OpenComponent<Select<List<int>, int, SelectOptionData>>(34);
        builder.AddComponentParameter(36, "Value", _formModel.Platforms);
        // Changes go through OnSelectionChanged rather than direct assignment, so the sentinel
        // rules are applied to every change.
        builder.AddComponentParameter(37, "ValueChanged", EventCallback.Factory.Create<List<int>>(this, OnSelectionChanged));
        builder.AddComponentParameter(38, "ValueExpression", (Expression<Func<List<int>?>>)(() => _formModel.Platforms));
        builder.AddComponentParameter(39, "Label", "Platform");
        builder.AddComponentParameter(40, "Options", PlatformOptions);
        builder.CloseComponent();
    }

    private void RenderOnlyMyAssetsCheckbox(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Checkbox>(26);
        builder.AddComponentParameter(27, "Label", "Show only my assets");
        // Disabled while asset state is loading.
        builder.AddComponentParameter(28, "Disabled", AssetsState.Value.LoadingValue == LoadingValue.Loading);
        builder.AddComponentParameter(29, "Size", (Size?)Size.ExtraSmall);
        builder.AddComponentParameter(30, "Value", OnlyMyAssets);
        builder.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => OnlyMyAssets = value));
        builder.AddComponentParameter(32, "ValueExpression", (Expression<Func<bool>>)(() => OnlyMyAssets));
        builder.CloseComponent();
    }
    
    /// <summary>
    /// A single option instance, prepended to PlatformOptions on every render.
    /// </summary>
    private SelectOptionValue<int, SelectOptionData> _selectAllPlatformsOption = new()
    {
        DisplayValue = "All Platforms", Value = AllPlatformValue
    };
    
    /// <summary>
    /// Ticker symbol is required and limited to 8 characters, and asset is required; platforms have
    /// no rule.
    /// </summary>
    public class AssetMapValidator : AbstractValidator<FormModel>
    {
        public AssetMapValidator()
        {
            RuleFor(o => o.TickerSymbol).NotEmpty();
            RuleFor(o => o.TickerSymbol).MaximumLength(8);
            RuleFor(o => o.Asset).NotEmpty();
        }
    }

    /// <summary>
    /// Holds the values being edited; the same instance is bound to the EditContext and passed to
    /// OnSubmit.
    /// </summary>
    public class FormModel
    {
        public string? TickerSymbol { get; set; }
        public string? Asset { get; set; }
        public List<int>? Platforms { get; set; }
    }
}
