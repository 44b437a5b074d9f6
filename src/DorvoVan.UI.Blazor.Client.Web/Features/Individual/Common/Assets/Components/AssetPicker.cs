/*
 * Asset selector that wraps the generic Select, acting as single or multi-select depending on T.
 * With UseCache on, options are built from the cached assets state: kept when in the transaction
 * filter data or user-scoped, filtered by the optional fiat flag, ordered by rank. With it off,
 * options come from LoadOptions on each new search term. Handlers on AssetsState and
 * TransactionsFilterDataState rebuild the cached list when either changes, and DisposeAsyncCore
 * detaches them. The selection is passed through the base's SelectedAsset and SelectedAssetChanged
 * under the Value/ValueChanged names.
 */
using System.Linq.Expressions;

using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;

using DorvoVan.UI.State.Features.Global.Assets.Models;

using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

using Fluxor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;

public class AssetPicker<T> : AssetPickerBase<T>, IDisabled
{
    /// <summary>
    /// Multi-select only when T is List&lt;X&gt; or IList&lt;X&gt;; for example List&lt;string&gt;
    /// is multi, while string, or an array such as string[], is single.
    /// </summary>
    private bool _isMultiselect =>
        typeof(T).IsGenericType &&
        (typeof(T).GetGenericTypeDefinition() == typeof(List<>) || typeof(T).GetGenericTypeDefinition() == typeof(IList<>));

    /// <summary>
    /// Last search term seen; HandleSearchChanged compares against it to drop repeated terms.
    /// </summary>
    private string? _searchTerm;
    private IDisposable? _transactionsFilterDataStateSubscription;

    [Parameter] public bool UseCache { get; set; } = true;
    [Parameter] public bool DynamicFixedWidth { get; set; } = true;
    [Parameter] public bool Virtualize { get; set; } = true;
    [Parameter] public string SearchTerm { get; set; } = string.Empty;

    [Inject] public required IStateLoader<TransactionsFilterDataState> TransactionsFilterDataState { get; set; }
    [Inject] public required IState<IndividualState> IndividualState { get; set; }

    [Parameter] public bool Disabled { get; set; }
    [Parameter] public Expression<Func<string?>>? For { get; set; }
    [Parameter] public string? Label { get; set; }
    [Parameter] public string? OuterClass { get; set; }
    [Parameter] public bool OpenInline { get; set; }
    [Parameter] public string? OptionsOuterClass { get; set; }
    [Parameter] public bool OpenFixed { get; set; }
    [Parameter] public int? OpenFixedWidth { get; set; }
    [Parameter] public int? OpenFixedMinWidth { get; set; }
    [Parameter] public RenderFragment? Actions { get; set; }
    [Parameter] public bool? IsFiat { get; set; }
    [Parameter] public EventCallback<string?> OnSearchTermChange { get; set; }

    /// <summary>
    /// The callers bind the picker like an input (Value, ValueChanged, ValueExpression); these are
    /// the selected asset and its change callback under those names.
    /// </summary>
    [Parameter] public T Value { get => SelectedAsset; set => SelectedAsset = value; }
    [Parameter] public EventCallback<T> ValueChanged { get => SelectedAssetChanged; set => SelectedAssetChanged = value; }
    [Parameter] public Expression<Func<T>>? ValueExpression { get; set; }

    /// <summary>
    /// Other settings callers pass that this picker does not use are accepted and ignored.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)] public IDictionary<string, object>? AdditionalAttributes { get; set; }

    private string Description => _isMultiselect ? "Select Assets..." : "Select Asset...";
    private FieldIdentifier? AssetFieldIdentifier => For is null ? null : FieldIdentifier.Create(For);

    /// <summary>
    /// The setter stores nothing and only raises SelectedAssetChanged, so the shown value changes
    /// once the parent passes a new Value back.
    /// </summary>
    private T _selectedAsset { get => SelectedAsset; set => SelectedAssetChanged.InvokeAsync(value); }

    /// <summary>
    /// Repeats are ignored, the parent is notified first, and a load runs only without the cache;
    /// with the cache, Select filters the cached options itself.
    /// </summary>
    private async Task HandleSearchChanged(string? searchTerm)
    {
        if (_searchTerm == searchTerm)
        {
            return;
        }
        _searchTerm = searchTerm;
        await OnSearchTermChange.InvokeAsync(searchTerm);
        if (!UseCache)
        {
            await LoadOptions(searchTerm, IsFiat);
        }
    }

    /// <summary>
    /// Rebuilds with no search term, so the name filter in SetOptionsFromCache is skipped.
    /// </summary>
    private void HandleAssetsStateChanged(object? sender, EventArgs e)
    {
        if (UseCache)
        {
            SetOptionsFromCache(null);
        }
    }

    /// <summary>
    /// The name filter applies only when preserveCache is true and searchTerm is non-empty. Keys
    /// are positions after ordering (0, 1, 2, …), so they are unique, and unranked assets sort last
    /// as int.MaxValue.
    /// </summary>
    private void SetOptionsFromCache(string? searchTerm, bool preserveCache = false)
    {
        _assetOptions =
            AssetsState.Value.Assets.Values
                .Where(asset => !preserveCache || string.IsNullOrEmpty(searchTerm) || asset.PickerDisplayName.Contains(searchTerm, StringComparison.CurrentCultureIgnoreCase))
                .Where(asset => TransactionsFilterDataState.Value.AssetIds.Contains(asset.Id)
                    || AssetsState.Value.UserScopedAssets.ContainsKey(asset.Id))
                .Where(asset => IsFiat is null || asset.IsFiat == IsFiat.Value)
                .OrderBy(asset => asset.Rank ?? int.MaxValue)
                .Select((asset, i) => new
                {
                    key = i,
                    value = GetSelectOptionValue(asset),
                })
                .ToDictionary(y => y.key, y => y.value);
        // Called from state-change handlers, so the re-render is queued through InvokeAsync onto
        // the component's dispatcher.
        InvokeAsync(StateHasChanged);
    }

    private void SetDisabledSearchOption()
    {
        // When the picker is disabled, show only the selected asset instead of the full set
        var assets = AssetsState.Value.Assets;
        // The selected value's string form is the lookup key; a null selection looks up the empty
        // string, and when no asset matches, the options are left unchanged.
        if (assets.TryGetValue(SelectedAsset?.ToString() ?? "", out var asset))
        {
            _assetOptions = new Dictionary<int, SelectOptionValue<string?, Asset>>
            {
                { 1, GetSelectOptionValue(asset) }
            };
        }
    }

    /// <summary>
    /// Incoming values are compared with the current ones before base applies them. Turning the
    /// cache on rebuilds options at once; turning it off marks a load for after the new parameters
    /// are applied. A SearchTerm is adopted only if it differs, ignoring case, from both the
    /// current parameter and the local term.
    /// </summary>
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        var loadOptions = false;
        if (parameters.TryGetValue<bool>(nameof(UseCache), out var useCache))
        {
            if (useCache != UseCache)
            {
                if (useCache)
                {
                    SetOptionsFromCache(_searchTerm);
                }
                loadOptions = !useCache;
            }
        }
        if (parameters.TryGetValue<string>(nameof(SearchTerm), out var searchTerm))
        {
            if (!searchTerm.Equals(SearchTerm, StringComparison.OrdinalIgnoreCase)
                && !searchTerm.Equals(_searchTerm, StringComparison.OrdinalIgnoreCase))
            {
                _searchTerm = searchTerm;
            }
        }
        // Must run before LoadOptions so IsFiat and the other parameters hold their new values.
        await base.SetParametersAsync(parameters);
        if (loadOptions)
        {
            if (!string.IsNullOrEmpty(_searchTerm))
            {
                // Shows cached name matches for the current term while the load is pending.
                SetOptionsFromCache(_searchTerm, true);
            }
            await LoadOptions(_searchTerm, IsFiat);
        }
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        if (Disabled && SelectedAsset is not null)
        {
            SetDisabledSearchOption();
        }

        // Both handlers are removed in DisposeAsyncCore.
        AssetsState.StateChanged += HandleAssetsStateChanged;
        _transactionsFilterDataStateSubscription = TransactionsFilterDataState.Subscribe(() =>
        {
            if (UseCache)
            {
                SetOptionsFromCache(_searchTerm);
            }
        });

        // preserveCache is false, so the current term does not narrow the list.
        SetOptionsFromCache(_searchTerm, false);
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);
        if (!firstRender)
        {
            return;
        }

        // Acts only on the first render, with a fiat filter set, no options and a selection
        // present, so the selection still has an option to display.
        if (IsFiat is null || _assetOptions.Count != 0 || SelectedAsset is null)
        {
            return;
        }
        // When the asset is not cached, the user's fiat currency stands in as the single option.
        var selectOptionValue = AssetsState.Value.Assets.TryGetValue(SelectedAsset.ToString() ?? string.Empty, out var asset)
            ? GetSelectOptionValue(asset)
            : new SelectOptionValue<string?, Asset>
            {
                Value = IndividualState.Value.FiatCurrency.AssetId,
                DisplayValue = IndividualState.Value.FiatCurrency.Name,
            };

        // Key 0 cannot collide because the options are empty here.
        _assetOptions.Add(0, selectOptionValue);
        InvokeAsync(StateHasChanged);
    }

    protected override ValueTask DisposeAsyncCore(bool disposing)
    {
        AssetsState.StateChanged -= HandleAssetsStateChanged;
        _transactionsFilterDataStateSubscription?.Dispose();
        return base.DisposeAsyncCore(disposing);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Select<T, string?, Asset>>(0);
        __builder.AddComponentParameter(1, "CustomFieldIdentifier", AssetFieldIdentifier);
        __builder.AddComponentParameter(2, "Label", Label);
        __builder.AddComponentParameter(3, "Options", _assetOptions);
        __builder.AddComponentParameter(4, "Searchable", true);
        __builder.AddComponentParameter(5, "Placeholder", Description);
        __builder.AddComponentParameter(6, "MultiselectDisplayValue", "Assets");
        __builder.AddComponentParameter(7, "MultiselectDisplayAllValue", "All Assets");
        __builder.AddComponentParameter(8, "OptionsOuterClass", OptionsOuterClass);
        __builder.AddComponentParameter(9, "OuterClass", OuterClass);
        __builder.AddComponentParameter(10, "Disabled", Disabled);
        __builder.AddComponentParameter(11, "OnSearchTermChange", EventCallback.Factory.Create<string?>(this, HandleSearchChanged));
        __builder.AddComponentParameter(12, "SearchTerm", _searchTerm);
        // Select shows its loading state until LoadingValue reaches Loaded.
        __builder.AddComponentParameter(13, "ServerOptionsLoading", LoadingValue != LoadingValue.Loaded);
        // Search runs on the server exactly when the cache is off, matching the LoadOptions call
        // in HandleSearchChanged.
        __builder.AddComponentParameter(14, "ServersideSearch", !UseCache);
        __builder.AddComponentParameter(15, "OpenInline", OpenInline);
        __builder.AddComponentParameter(16, "OpenFixed", OpenFixed);
        __builder.AddComponentParameter(17, "DynamicFixedWidth", DynamicFixedWidth);
        __builder.AddComponentParameter(18, "OpenFixedWidth", OpenFixedWidth);
        __builder.AddComponentParameter(19, "OpenFixedMinWidth", OpenFixedMinWidth);
        __builder.AddComponentParameter(20, "Virtualize", Virtualize);
        __builder.AddComponentParameter(21, "SelectOptionType", typeof(AssetOption));
        __builder.AddComponentParameter(22, "Actions", Actions);
        __builder.AddComponentParameter(23, "Value", _selectedAsset);
        // Selections from Select pass through the _selectedAsset setter, which only raises
        // SelectedAssetChanged.
        __builder.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<T>(this, value => _selectedAsset = value));
        __builder.AddComponentParameter(25, "ValueExpression", (Expression<Func<T>>)(() => _selectedAsset));
        __builder.CloseComponent();
    }
}
