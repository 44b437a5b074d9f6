/*
 * Lets the user resolve each ambiguous ticker to an asset or a skip, and then submits the choices.
 * The incoming map from ticker to candidate asset ids seeds an editable model in which every
 * ticker starts unresolved. The desktop list or the mobile menu sets _selectedTicker, and the
 * asset panel writes the choice for that ticker back into the model. Validation runs through
 * FluentValidation on the EditContext, and Save stays disabled until every ticker is resolved. On
 * submit the model's entries become AssetSelection records and are passed to OnFormSubmit.
 */
using System.Collections.Immutable;
using Blazored.FluentValidation;
using DorvoVan.Messaging.TransactionsService.Features.Import.Shared.IndeterminateTickers;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers;

public class IndeterminateTickersForm : StatefulComponent
{
    /// <summary>
    /// Key of the ticker being edited; the asset panel, the mobile header and SelectedAssetChanged
    /// all act on this key. It is empty only when there are no tickers.
    /// </summary>
    private string _selectedTicker = string.Empty;
    /// <summary>
    /// Set by the reference capture on the mobile Menu; RenderMenuExpander reads its expanded state
    /// and calls its toggle method.
    /// </summary>
    private Menu _menu = null!;

    private EditContext _formContext = null!;
    /// <summary>
    /// Built once in OnInitialized from the parameter's keys; holds the user's current choice for
    /// each ticker.
    /// </summary>
    private IndeterminateTickersFormModel _form = null!;

    private const string BodyWrapperClass = "flex flex-col md:flex-row border-t border-b";

    private const string AssetSectionWrapperClass =
        "hidden md:flex flex-col pl-6 py-6.5 text-gray-950 text-lg font-medium w-[300px] border-gray-200 border-r";

    private const string MobileAssetSectionWrapperClass =
        "flex md:hidden pt-3 pl-8 text-lg text-gray-950 font-semibold justify-between items-center";

    private const string TickerListWrapperClass = "flex flex-col max-h-96 overflow-y-auto pr-6";

    private const string FooterClass = "px-8 py-4 justify-between w-full flex flex-row items-center";

    [Inject] public required IState<AssetsState> AssetsState { get; set; }

    [Parameter] public EventCallback<List<AssetSelection>> OnFormSubmit { get; set; }

    /// <summary>
    /// Ticker symbol mapped to the ids of the assets it may stand for; the keys define which
    /// tickers the form must resolve.
    /// </summary>
    [Parameter] public required IImmutableDictionary<string, ImmutableHashSet<string>> IndeterminateTickerSymbols { get; set; }

    [Parameter] public required bool AllowSkip { get; set; }
    
    /// <summary>
    /// Besides the validator's per-entry rule, the model must hold exactly as many entries as there
    /// are incoming tickers; any mismatch keeps Save disabled.
    /// </summary>
    private bool IsValid => _formContext.Validate() && _form.IndeterminateTickerSymbols.Count == IndeterminateTickerSymbols.Count;

    private void SelectedTickerChanged(string value)
    {
        _selectedTicker = value;
        StateHasChanged();
    }

    /// <summary>
    /// Null when the selected ticker has no entry in the model, for example when there are no
    /// tickers.
    /// </summary>
    private TickerSymbolSelection? SelectedAssetTickerSymbolSelection => _form.IndeterminateTickerSymbols.GetValueOrDefault(_selectedTicker);

    private string SelectedAsset => SelectedAssetTickerSymbolSelection?.Asset ?? string.Empty;

    /// <summary>
    /// Counts entries that have either an asset or a skip. For example, three tickers with one
    /// asset chosen and one skipped read "2/3 assets resolved".
    /// </summary>
    private string GetStatusText =>
        $"{_form.IndeterminateTickerSymbols.Count(x => !string.IsNullOrEmpty(x.Value.Asset) || x.Value.Skip)}/{IndeterminateTickerSymbols.Count} assets resolved";

    /// <summary>
    /// Candidate asset ids for the selected ticker, or an empty set when that key is not among the
    /// parameter's tickers.
    /// </summary>
    private ImmutableHashSet<string> AssetIds => IndeterminateTickerSymbols.TryGetValue(_selectedTicker, out var assetIds) 
        ? assetIds 
        : [];
    
    /// <summary>
    /// Mobile header text. For example, ticker "ABC" resolved to an asset named "Foo" gives "ABC -
    /// Foo", and a skipped "ABC" gives "ABC - Skip".
    /// </summary>
    private string GetMobileTickerName => _selectedTicker + GetAssetName(SelectedAssetTickerSymbolSelection);

    private void OnSubmit()
    {
        // Validated again at click time, so an invalid model submits nothing.
        if (_formContext.Validate())
        {
            // Each model entry becomes one AssetSelection of ticker, asset and skip flag; skipped
            // tickers carry an empty asset.
            OnFormSubmit.InvokeAsync(_form.IndeterminateTickerSymbols
                .Select(o => new AssetSelection(o.Key, o.Value.Asset, o.Value.Skip))
                .ToList());
        }
    }

    private void SelectedAssetChanged(TickerSymbolSelection value)
    {
        // TickerSymbolSelection has no setters, so a choice is stored by replacing the whole entry
        // under the selected key.
        _form.IndeterminateTickerSymbols.Remove(_selectedTicker);
        _form.IndeterminateTickerSymbols.TryAdd(_selectedTicker, value);
    }

    private string GetAssetName(TickerSymbolSelection? value)
    {
        if (value is null) return string.Empty;
        // Skip wins over any asset, which matches the icon rule in TickerSymbolSelection.
        if (value.Skip) return " - Skip";
        
        // Looks the asset up in the global assets state; an unknown id or an empty display name
        // gives no suffix at all.
        var name = AssetsState.Value.GetAsset(value.Asset)?.DisplayName;
        return string.IsNullOrEmpty(name) ? string.Empty : $" - {name}";
    }

    protected override void OnInitialized()
    {
        // Every ticker starts with no asset and no skip, so Save is disabled until each one is
        // resolved. The ticker selected first is the alphabetically first key, which matches the
        // order of the list and the menu.
        _form = new IndeterminateTickersFormModel(IndeterminateTickerSymbols.Keys);
        // Wrapping the model in an EditContext lets the FluentValidationValidator rendered inside
        // the EditForm validate it.
        _formContext = new EditContext(_form);
        // On an empty input, FirstOrDefault yields a default pair whose Key is null, so
        // _selectedTicker falls back to an empty string for the lookups.
        _selectedTicker = IndeterminateTickerSymbols.OrderBy(x => x.Key).FirstOrDefault().Key ?? string.Empty;
        
        base.OnInitialized();
    }

    /// <summary>
    /// Highlights the row of the currently selected ticker.
    /// </summary>
    private static string TickerWrapperClass(bool selected) => 
        $"flex flex-row items-center pl-1.5 py-2 space-x-2.5 hover:text-primary-400 cursor-pointer {(selected ? "text-primary-400 bg-primary-100 rounded" : "")}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The EditForm receives this prebuilt EditContext, so _formContext.Validate() in IsValid
        // and OnSubmit checks the same state the form shows.
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "EditContext", _formContext);
        // The child content ignores its EditContext argument and reads _formContext and _form
        // directly.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(_ => RenderFormContent));
        builder.CloseComponent();
    }

    private void RenderFormContent(RenderTreeBuilder builder)
    {
        // Hooks FluentValidation into the enclosing EditContext, so that Validate() runs
        // FluentValidation rules for the model.
        builder.OpenComponent<FluentValidationValidator>(3);
        builder.CloseComponent();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", BodyWrapperClass);

        builder.OpenElement(7, "div");
        // Desktop-only column, hidden below the md breakpoint; the mobile section below shows the
        // same tickers on small screens.
        builder.AddAttribute(8, "class", AssetSectionWrapperClass);
        builder.AddMarkupContent(9, "<h3 class=\"text-left mb-4\">Assets</h3>");
        if (_form.IndeterminateTickerSymbols.Any())
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", TickerListWrapperClass);
            // Rows are sorted by key to match the initial selection; clicking a row moves
            // _selectedTicker to that ticker.
            foreach (var (ticker, selection) in _form.IndeterminateTickerSymbols.OrderBy(x => x.Key))
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", TickerWrapperClass(ticker == _selectedTicker));
                builder.AddAttribute(14, "onclick", new Action(() => SelectedTickerChanged(ticker)));
                // Keyed by ticker, so Blazor matches rows across renders by symbol rather than by
                // position under the loop's repeated sequence numbers.
                builder.SetKey(ticker);

                builder.OpenComponent<Icon>(15);
                builder.AddComponentParameter(16, "Class", "flex-shrink-0");
                // The icon shows the entry's state: skipped, unresolved, or asset chosen.
                builder.AddComponentParameter(17, "Type", selection.Icon);
                builder.AddComponentParameter(18, "Size", (Size?)Size.Medium);
                builder.CloseComponent();

                builder.OpenElement(20, "h4");
                builder.AddAttribute(21, "class", "truncate");
                builder.AddContent(22, ticker);
                builder.AddContent(23, " ");
                builder.AddContent(24, GetAssetName(selection));
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", MobileAssetSectionWrapperClass);

        builder.OpenComponent<Menu>(28);
        builder.AddComponentParameter(29, "Origin", (Origin?)Origin.BottomLeft);
        builder.AddAttribute(30, "Expander", (RenderFragment<bool>)(_ => RenderMenuExpander));
        builder.AddAttribute(43, "Items", (RenderFragment)RenderMenuItems);
        // Stores the Menu instance so RenderMenuExpander can read Expanded and call ToggleExpand.
        builder.AddComponentReferenceCapture(53, value => _menu = (Menu)value);
        builder.CloseComponent();

        // The skip action is offered only when the parent allows skipping.
        if (AllowSkip)
        {
            builder.OpenComponent<Button>(54);
            builder.AddComponentParameter(55, "DisplayType", (DisplayType?)DisplayType.Link);
            builder.AddComponentParameter(56, "Size", (Size?)Size.Small);
            // Marks the selected ticker as skipped with an empty asset, the one form of skip the
            // validator accepts.
            builder.AddComponentParameter(57, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectedAssetChanged(new TickerSymbolSelection(string.Empty, true))));
            builder.AddComponentParameter(58, "PrefixIcon", (IconType?)IconType.ArrowRight);
            builder.AddAttribute(59, "ChildContent", (RenderFragment)(content => content.AddContent(60, "Skip")));
            builder.CloseComponent();
        }
        builder.CloseElement();

        // Shows the candidate assets of the selected ticker; a pick comes back through
        // SelectedAssetChanged and replaces that ticker's entry.
        builder.OpenComponent<IndeterminateTickersAssetPanel>(62);
        builder.AddComponentParameter(63, "AllowSkip", AllowSkip);
        builder.AddComponentParameter(64, "SelectedTicker", _selectedTicker);
        builder.AddComponentParameter(65, "AssetIds", AssetIds);
        builder.AddComponentParameter(66, "SelectedAsset", SelectedAsset);
        builder.AddComponentParameter(67, "SelectedAssetChanged",
            EventCallback.Factory.Create<TickerSymbolSelection>(this, SelectedAssetChanged));
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenElement(69, "div");
        builder.AddAttribute(70, "class", FooterClass);

        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "text-gray-950");
        builder.AddContent(73, GetStatusText);
        builder.CloseElement();

        builder.OpenComponent<Button>(75);
        builder.AddComponentParameter(76, "DisplayType", (DisplayType?)DisplayType.Primary);
        // Re-evaluated on each render, so the button enables once the last ticker is resolved.
        builder.AddComponentParameter(77, "Disabled", !IsValid);
        builder.AddComponentParameter(78, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(79, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmit));
        builder.AddAttribute(80, "ChildContent", (RenderFragment)(content => content.AddContent(81, "Save")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderMenuExpander(RenderTreeBuilder builder)
    {
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "flex items-center cursor-pointer");
        // Relies on _menu having been set by the reference capture in RenderFormContent before
        // this fragment renders.
        builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu.ToggleExpand));
        builder.AddContent(34, GetMobileTickerName);
        // The chevron points up while the menu is open and down while it is closed.
        if (_menu.Expanded)
        {
            builder.OpenComponent<Icon>(35);
            builder.AddComponentParameter(36, "Type", IconType.ChevronUp);
            builder.AddComponentParameter(37, "Size", (Size?)Size.Large);
            builder.AddComponentParameter(38, "Class", "ml-2.5 text-gray-700");
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<Icon>(39);
            builder.AddComponentParameter(40, "Type", IconType.ChevronDown);
            builder.AddComponentParameter(41, "Size", (Size?)Size.Large);
            builder.AddComponentParameter(42, "Class", "ml-2.5 text-gray-700");
            builder.CloseComponent();
        }
        builder.CloseElement();
    }

    private void RenderMenuItems(RenderTreeBuilder builder)
    {
        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "max-h-48 overflow-y-auto");
        // Uses the same key order as the desktop list; choosing an item selects that ticker just
        // as clicking a row does.
        foreach (var (ticker, selectedTickerSymbolSelection) in _form.IndeterminateTickerSymbols.OrderBy(x => x.Key))
        {
            builder.OpenComponent<MenuItem>(46);
            builder.AddComponentParameter(47, "Icon", (IconType?)selectedTickerSymbolSelection.Icon);
            builder.AddComponentParameter(48, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectedTickerChanged(ticker)));
            builder.AddAttribute(49, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(50, ticker);
                content.AddContent(51, " ");
                content.AddContent(52, GetAssetName(selectedTickerSymbolSelection));
            }));
            builder.SetKey(ticker);
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
