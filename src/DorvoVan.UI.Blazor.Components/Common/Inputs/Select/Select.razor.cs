/*
 * Provides a generic dropdown select component that builds its render tree by hand and supports
 * single or multiple selection over a dictionary of options keyed by integer id. The selection
 * lives as a set of option keys. SetParametersAsync maps an incoming Value onto those keys, and
 * HandleItemClicked maps clicks back onto Value before raising ValueChanged and notifying the
 * EditContext. Opening and closing go through the Open setter into SetOpen, which positions a
 * fixed panel through FixedService, moves focus into the search box and raises OpenChanged.
 * FilteredOptions applies the local or custom search and OrderQuery, and BuildRenderTree renders
 * each result through the Option template or a DynamicComponent of SelectOptionType. Search
 * keystrokes are debounced before they reach SearchTerm.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Fixed;
using DorvoVan.UI.Blazor.Components.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using System.Collections;

using DorvoVan.UI.Blazor.Components.Common.Validation;
using DorvoVan.UI.Blazor.Components.Helpers;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Overlays;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Options;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Select;

/// <summary>
/// T is the bound Value's type, which in multiselect mode is a list that receives option values.
/// TValue is each option's Value and TData its Data payload; both are carried by SelectOptionValue
/// and passed on to each rendered option.
/// </summary>
public class Select<T, TValue, TData> : CLInputBase<T>, IFixed
    where T : notnull
{
    /// <summary>
    /// Backing field for SearchTerm; FilteredOptions reads this field directly rather than the
    /// property.
    /// </summary>
    private string _searchTerm = string.Empty;
    /// <summary>
    /// Multiselect is inferred only from T being List&lt;&gt; or IList&lt;&gt;; other collection
    /// types are treated as single values.
    /// </summary>
    private bool _isMultiselect =
        typeof(T).IsGenericType
        && (
            typeof(T).GetGenericTypeDefinition() == typeof(List<>)
            || typeof(T).GetGenericTypeDefinition() == typeof(IList<>)
        );
    /// <summary>
    /// Caps the number of selected-option icons drawn in the wrapper.
    /// </summary>
    private int _maxDisplayIcons = 3;
    /// <summary>
    /// One shared instance; every action that HandleSearchInput returns is made from it.
    /// </summary>
    private Debounce _debounceInstance = new();
    /// <summary>
    /// Keys into _options for the current selection. Rendering derives the Selected flag, the icons
    /// and the display text from this set, so it must stay in step with Value. Some handlers
    /// replace the set and others mutate it in place.
    /// </summary>
    private HashSet<int> _selectedOptionKeys = [];
    /// <summary>
    /// Snapshot of the selection, written only by UpdateSelectedOptionSessionKeys, which
    /// HandleScrollTopReached calls. GetOptions reads it to build the first element of its result.
    /// </summary>
    private HashSet<int> _selectedOptionSessionKeys = [];
    /// <summary>
    /// Local copy of Options, replaced only in SetParametersAsync when Value and Options arrive
    /// together. Filtering and click handling use this copy, while the display text in
    /// BuildRenderTree looks keys up in Options.
    /// </summary>
    private IDictionary<int, SelectOptionValue<TValue, TData>> _options = new Dictionary<
        int,
        SelectOptionValue<TValue, TData>
    >();

    #region Injects

    /// <summary>
    /// Computes and resets the inline placement styles for the floating panel; used only when
    /// OpenFixed is set.
    /// </summary>
    [Inject]
    public required IFixedService FixedService { get; set; }

    #endregion

    #region Properties (private)

    /// <summary>
    /// Recomputed on every read, and BuildRenderTree reads it twice. Example: selected options with
    /// images a, a, b, c, d collapse to a, b, c, d, and the cap of 3 leaves a, b, c. Keys that are
    /// missing from Options, or whose ImageUrl is null, add nothing.
    /// </summary>
    private IEnumerable<string> DisplayIconUrls
    {
        get
        {
            // When any selected key is a SelectAll option and SelectAllDisplayIcons is set, those
            // icons are shown instead of the per-option images.
            if (
               SelectAllDisplayIcons != null
               && _selectedOptionKeys.Any(key =>
                  Options?.TryGetValue(key, out var option) == true &&
                  option.Type == Enums.SelectOptionType.SelectAll
               )
            )
            {
                return SelectAllDisplayIcons.Take(_maxDisplayIcons);
            }

            // Duplicate image URLs are collapsed before the first _maxDisplayIcons of them are
            // taken.
            return (
                _selectedOptionKeys
                    .Where(x => Options != null && Options.ContainsKey(x) && Options[x].ImageUrl != null)
                    .Select(x => Options![x].ImageUrl!)
                    .ToHashSet()
            ).Take(_maxDisplayIcons);
        }
    }


    /// <summary>
    /// Example: selected keys 1 (SelectAll), 2 and 3 (both Basic) give 2. Keys that are missing
    /// from Options are not counted either.
    /// </summary>
    private int Count
    {
        get
        {
            // Only Basic options are counted, so a selected SelectAll entry does not add to the
            // number shown.
            return _selectedOptionKeys.Count(x =>
                Options != null &&
                Options.ContainsKey(x) &&
                Options[x].Type == Enums.SelectOptionType.Basic
            );
        }
    }

    #endregion

    #region Parameters

    /// <summary>
    /// Assigning this property is how every handler opens or closes the panel, so the transition
    /// logic in SetOpen runs for each of them.
    /// </summary>
    [Parameter]
    public bool Open
    {
        get => _open;
        // The setter schedules SetOpen without awaiting it, so _open changes asynchronously and
        // reading Open straight after assigning may still return the old state.
        set => InvokeAsync(() => SetOpen(value));
    }

    /// <summary>
    /// Raised by SetOpen only after a real change of state and after the re-render has been queued.
    /// </summary>
    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    /// <summary>
    /// Dictionary keyed by option id. SetParametersAsync copies it into _options only when Value is
    /// supplied in the same parameter set.
    /// </summary>
    [Parameter]
    public IDictionary<int, SelectOptionValue<TValue, TData>>? Options { get; set; }

    /// <summary>
    /// Applied in GetOptions after filtering, so it orders only the options that survived the
    /// search.
    /// </summary>
    [Parameter]
    public Func<
        IEnumerable<KeyValuePair<int, SelectOptionValue<TValue, TData>>>,
        IEnumerable<KeyValuePair<int, SelectOptionValue<TValue, TData>>>
    >? OrderQuery { get; set; }
    /// <summary>
    /// Component type created through DynamicComponent when no Option template is given. It
    /// receives an "Option" parameter plus any SelectOptionParameters.
    /// </summary>
    [Parameter]
    public System.Type SelectOptionType { get; set; } = typeof(SelectOption<TValue, TData>);

    /// <summary>
    /// When true, the list is rendered through the Virtualize component over the full filtered
    /// list; otherwise every option is rendered in a loop.
    /// </summary>
    [Parameter]
    public bool Virtualize { get; set; } = true;

    [Parameter]
    public Dictionary<string, object>? SelectOptionParameters { get; set; }

    /// <summary>
    /// When set, this template takes precedence over SelectOptionType for every option.
    /// </summary>
    [Parameter]
    public RenderFragment<SelectOptionItem<TValue, TData>>? Option { get; set; }

    [Parameter]
    public RenderFragment? SuffixContent { get; set; }

    [Parameter]
    public string SearchTerm
    {
        get => _searchTerm;
        // Equal values return early, so OnSearchTermChange fires only on a real change.
        set
        {
            if (_searchTerm == value)
            {
                return;
            }

            _searchTerm = value;
            // The callback and the two InvokeAsync calls below are started without being awaited.
            // Styles are recomputed because a new term changes the filtered list, which
            // DynamicFixedWidth measures.
            OnSearchTermChange.InvokeAsync(_searchTerm);
            InvokeAsync(SetFixedStyles);
            InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// Shown in place of per-option images whenever a SelectAll option is among the selected keys.
    /// </summary>
    [Parameter]
    public ISet<string>? SelectAllDisplayIcons { get; set; }

    [Parameter]
    public bool Searchable { get; set; }

    [Parameter]
    public bool ShowCheckboxes { get; set; }

    [Parameter]
    public string? DisplayValuePrefix { get; set; }

    [Parameter]
    public string? WrapperClass { get; set; }

    [Parameter]
    public string? IconClass { get; set; }

    [Parameter]
    public string? LabelClass { get; set; }

    [Parameter]
    public string? OptionsOuterClass { get; set; }

    [Parameter]
    public string? OptionsInnerClass { get; set; }

    [Parameter]
    public string? PlaceholderClass { get; set; }

    [Parameter]
    public string? DisplayValueClass { get; set; }

    [Parameter]
    public EventCallback<string> OnSearchTermChange { get; set; }

    /// <summary>
    /// When true, FilteredOptions leaves Options unfiltered, and closing the panel or picking a
    /// single value keeps the search term.
    /// </summary>
    [Parameter]
    public bool ServersideSearch { get; set; }

    /// <summary>
    /// Shows a spinning loader beside the search input while true.
    /// </summary>
    [Parameter]
    public bool ServerOptionsLoading { get; set; }

    /// <summary>
    /// Expands the panel in the page flow by animating max-height, and no click-catching overlay is
    /// rendered.
    /// </summary>
    [Parameter]
    public bool OpenInline { get; set; }

    /// <summary>
    /// Positions the panel with inline styles from FixedService and raises its z-index above the
    /// overlay.
    /// </summary>
    [Parameter]
    public bool OpenFixed { get; set; }

    /// <summary>
    /// When true, SetFixedStyles overwrites OpenFixedWidth from the longest display length in the
    /// filtered list.
    /// </summary>
    [Parameter]
    public bool DynamicFixedWidth { get; set; }


    /// <summary>
    /// May be overwritten by SetFixedStyles when DynamicFixedWidth is on.
    /// </summary>
    [Parameter]
    public int? OpenFixedWidth { get; set; }

    [Parameter]
    public int? OpenFixedMinWidth { get; set; }

    [Parameter]
    public int? OpenFixedOffset { get; set; } = 6;

    [Parameter]
    public RenderFragment? LabelTooltipContent { get; set; }

    [Parameter]
    public Placement LabelTooltipContentPlacement { get; set; } = Placement.Right;

    /// <summary>
    /// BuildRenderTree reads Size.Value for the label, the toggle icon and validation, so it is
    /// expected to hold a value. Only Medium and Large get size-specific wrapper and text classes.
    /// </summary>
    [Parameter]
    public Size? Size { get; set; } = Enums.Size.Medium;

    /// <summary>
    /// Used as the noun in the multiselect summary. With the defaults, 2 of 5 Basic options
    /// selected shows "2 Select", and all 5 selected shows "All Select".
    /// </summary>
    [Parameter]
    public string MultiselectDisplayValue { get; set; } = "Select";

    [Parameter]
    public string MultiselectDisplayAllValue { get; set; } = "All";

    [Parameter]
    public string OuterClass { get; set; } = "relative my-4";

    /// <summary>
    /// Takes effect only in multiselect mode, where the footer is rendered.
    /// </summary>
    [Parameter]
    public bool ShowClearButton { get; set; } = true;

    [Parameter]
    public RenderFragment? Actions { get; set; }

    /// <summary>
    /// Receives the whole _options dictionary and the term. It replaces the built-in filter only
    /// when the term is non-empty and ServersideSearch is off.
    /// </summary>
    [Parameter]
    public Func<
        IDictionary<int, SelectOptionValue<TValue, TData>>,
        string,
        ICollection<KeyValuePair<int, SelectOptionValue<TValue, TData>>>
    >? CustomSearchFilter { get; set; }

    [Parameter]
    public IconType OpenIconType { get; set; } = IconType.AngleDown;

    [Parameter]
    public IconType CloseIconType { get; set; } = IconType.AngleUp;

    /// <summary>
    /// An option whose value equals this one passes the built-in filter whatever the search term.
    /// </summary>
    [Parameter]
    public TValue? DefaultSearchOptionValue { get; set; }

    [Parameter]
    public bool ShowCheckCircle { get; set; } = true;

    /// <summary>
    /// Top places the panel above the wrapper; every other value places it below.
    /// </summary>
    [Parameter]
    public Placement Placement { get; set; } = Placement.Bottom;

    #endregion

    #region Fields

    /// <summary>
    /// Drives the focused styling of the search box wrapper.
    /// </summary>
    private bool _searchFocused;
    /// <summary>
    /// Captured wrapper element, passed to FixedService as the anchor for placement.
    /// </summary>
    private ElementReference _inputRef;
    private ElementReference _searchInputRef;
    /// <summary>
    /// Captured panel element, passed to FixedService as the element being positioned.
    /// </summary>
    private ElementReference _optionsRef;
    /// <summary>
    /// Backing field for Open; only SetOpen writes it.
    /// </summary>
    private bool _open;
    /// <summary>
    /// Inline style from FixedService. A non-empty value also selects the higher z-index pair for
    /// the panel and the overlay.
    /// </summary>
    private string? _optionsStyles;

    #endregion

    #region Properties(Computed)

    /// <summary>
    /// Recomputed on every read, so each access re-runs the filter and OrderQuery.
    /// </summary>
    private (ICollection<KeyValuePair<int, SelectOptionValue<TValue, TData>>>, ICollection<KeyValuePair<int, SelectOptionValue<TValue, TData>>>) FilteredOptions
    {
        get
        {
            // With server-side search, the caller filters Options itself, so no local filter is
            // applied here.
            if (!ServersideSearch && !string.IsNullOrEmpty(_searchTerm))
            {
                if (CustomSearchFilter != null)
                {
                    return GetOptions(CustomSearchFilter(_options, _searchTerm));
                }

                // Matching is case-insensitive through ToUpper. For example, the term "ab" matches
                // "Cabin", because "CABIN" contains "AB".
                return GetOptions(
                    _options.Where(option =>
                        option.Value.DisplayValue
                            .ToUpper()
                            .Contains(_searchTerm.ToUpper())
                        || EqualityComparer<TValue>.Default.Equals(DefaultSearchOptionValue, option.Value.Value)
                    )
                );
            }

            return GetOptions(_options);
        }
    }

    #endregion

    #region Callbacks

    /// <summary>
    /// Called from JavaScript when the options list is scrolled to its top.
    /// </summary>
    [JSInvokable]
    public void HandleScrollTopReached()
    {
        // Takes or clears the session snapshot depending on whether the panel is open, then
        // re-renders.
        UpdateSelectedOptionSessionKeys();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Runs both from SetOpen on opening and from the search input's focusin event; the flag is set
    /// only after focus has moved.
    /// </summary>
    private async Task HandleSearchFocusIn()
    {
        // Yield lets the panel render before focus is moved into the search input.
        await Task.Yield();
        await _searchInputRef.FocusAsync();
        _searchFocused = true;
    }

    private void HandleSearchFocusOut()
    {
        _searchFocused = false;
    }

    /// <summary>
    /// Selects the focused branch of WrapperStateClass.
    /// </summary>
    private bool _wrapperFocused;

    /// <summary>
    /// Shared by the wrapper's focused state and the search wrapper's focused state.
    /// </summary>
    private const string WrapperFocusClass = "cursor-pointer border-primary-400/50 ring-2 ring-primary-300";
    private const string WrapperFocusVisibleClass = "focus-visible:border-primary-400/50 focus-visible:ring-2 focus-visible:ring-primary-300 focus-visible:cursor-pointer";


    private void HandleInputFocusIn()
    {
        _wrapperFocused = true;
    }

    private async Task HandleInputFocusOut()
    {
        // The 300 ms delay keeps the focus style while a click on an option is being handled.
        await Task.Delay(300);
        _wrapperFocused = false;
    }

    private void HandleInputClick()
    {
        if (Disabled)
        {
            return;
        }


        // Clicks inside the panel stop propagating, so only clicks on the wrapper itself toggle
        // here. The change lands later, through SetOpen.
        Open = !Open;
    }

    /// <summary>
    /// A server-side search term is kept, so reopening does not trigger a new server query.
    /// </summary>
    private void HandleOverlayClick()
    {
        if (!ServersideSearch)
        {
            SearchTerm = string.Empty;
        }

        // Goes through the Open setter, so the close path of SetOpen runs, including its style
        // reset and focus delay.
        Open = false;
    }

    #endregion

    #region Helpers

    private void UpdateSelectedOptionSessionKeys()
    {
        // While the list is open, it takes a snapshot of the current selection. GetOptions uses
        // this snapshot for the first element of its result, and the snapshot is cleared on close.
        if (Open)
        {
            HashSet<int> sessionKeys = [];
            // A new set is built, so later selection changes leave this snapshot untouched.
            foreach (var item in _selectedOptionKeys)
            {
                sessionKeys.Add(item);
            }

            _selectedOptionSessionKeys = sessionKeys;
        }
        else
        {
            _selectedOptionSessionKeys.Clear();
        }

        // Called directly because this runs from a JavaScript callback and must still refresh the
        // option list.
        StateHasChanged();
    }
    /// <summary>
    /// Example with OpenFixed and Searchable set: opening awaits the styles, sets _open, yields and
    /// focuses the search input, queues a render, then raises OpenChanged(true).
    /// </summary>
    private async Task SetOpen(bool open)
    {
        // Repeated calls with the same state are ignored, so OpenChanged fires only on a real
        // transition.
        if (_open == open)
        {
            return;
        }
        if (open)
        {
            // Styles are computed before _open is set, so the fixed panel is positioned before it
            // becomes visible.
            if (OpenFixed)
            {
                await SetFixedStyles();
            }

            _open = open;

            if (Searchable)
            {
                await HandleSearchFocusIn();
            }
        }
        else
        {
            _open = open;

            if (Searchable)
            {
                HandleSearchFocusOut();
            }

            // The reset waits 300 ms, which appears to let the close transition finish before the
            // fixed styles are removed.
            await ResetFixedStyles();
            // This adds a further 300 ms delay before the wrapper loses its focus styling.
            await HandleInputFocusOut();
        }

        await InvokeAsync(StateHasChanged);
        // The parent is notified only after the re-render has been queued.
        await OpenChanged.InvokeAsync(open);
    }

    /// <summary>
    /// Also called from the SearchTerm setter and after each full parameter update. It returns
    /// early without touching styles when OpenFixed is off.
    /// </summary>
    private async Task SetFixedStyles()
    {
        if (!OpenFixed)
        {
            return;
        }

        if (DynamicFixedWidth)
        {
            // Uses the full filtered list, so the width follows the current search results.
            var element = FilteredOptions.Item2;
            // The width is the longest display length times 6, plus 130. For example, a longest
            // entry of 20 gives 20*6+130 = 250. With no options, the default pair's Value is null,
            // so the width becomes null.
            OpenFixedWidth = element
                ?.OrderByDescending(o => o.Value?.DisplayLength ?? 0)
                .FirstOrDefault()
                .Value?.DisplayLength * 6 + 130;
        }

        // FixedService receives this component along with the anchor and panel references.
        _optionsStyles = await FixedService.GetPlacementStyles(this, _inputRef, _optionsRef);
    }

    private async Task ResetFixedStyles()
    {
        _optionsStyles = await FixedService.ResetPlacementStyles(300);
    }

    private void HandleClearAll()
    {
        // In multiselect mode the existing list is cleared in place, so the parent keeps the same
        // list instance; in single mode Value is reset to its default.
        if (_isMultiselect)
        {
            (Value as IList)?.Clear();
            _selectedOptionKeys = new HashSet<int>();
        }
        else
        {
            Value = default!;
            _selectedOptionKeys = new HashSet<int>();
        }

        ValueChanged.InvokeAsync(Value);
        NotifyEditContext();
    }

    private void HandleSelectAll()
    {
        // Selects every key, including SelectAll entries, and the list below receives every
        // option's value, SelectAll values included.
        _selectedOptionKeys = _options.Keys.ToHashSet();

        (Value as IList)?.Clear();
        foreach (var item in _options)
        {
            (Value as IList)?.Add(item.Value.Value);
        }

        // The list was refilled in place, so the same instance is passed back to the parent.
        ValueChanged.InvokeAsync(Value);
        NotifyEditContext();
    }

    /// <summary>
    /// Mutates both the list and the key set in place; it runs when a selected SelectAll option is
    /// clicked again.
    /// </summary>
    private void ClearAllSelectedOptions()
    {
        (Value as IList)?.Clear();
        _selectedOptionKeys.Clear();
    }

    /// <summary>
    /// Starts from an empty selection, then adds every option, SelectAll entries included, in
    /// _options order.
    /// </summary>
    private void SelectAllOptions()
    {
        ClearAllSelectedOptions();
        foreach (var item in _options)
        {
            (Value as IList)?.Add(item.Value.Value);
            _selectedOptionKeys.Add(item.Key);
        }
    }

    /// <summary>
    /// Rebuilds Value from the key set rather than removing one entry. Example: after key 3 is
    /// removed from {2, 3, 5}, the list becomes the values of 2 and 5. Keys missing from _options
    /// are skipped.
    /// </summary>
    private void RemoveSelectedOption()
    {
        (Value as IList)?.Clear();

        foreach (var selectedId in _selectedOptionKeys)
        {
            if (_options.TryGetValue(selectedId, out var element))
            {
                if (element?.Type != Enums.SelectOptionType.SelectAll)
                {
                    (Value as IList)?.Add(element!.Value);
                }
            }
        }
    }

    /// <summary>
    /// Example: with 4 Basic options and 3 already selected, picking the fourth brings the count to
    /// 4, which equals 4, so every SelectAll key and value is added as well.
    /// </summary>
    private void SelectBasicOption(int itemId, TValue value)
    {
        (Value as IList)?.Add(value);

        _selectedOptionKeys.Add(itemId);

        // Compares the total selected count with the number of Basic options; once they are equal
        // every Basic option is picked, so the SelectAll entries are ticked too. This assumes no
        // SelectAll key is already in the set.
        var hasExistingBasicOption = _selectedOptionKeys.Count ==
                _options.Count(kvp => kvp.Value.Type == Enums.SelectOptionType.Basic);

        if (!hasExistingBasicOption)
        {
            return;
        }

        foreach (var option in _options.Keys)
        {
            var element = _options[option];
            if (element.Type == Enums.SelectOptionType.SelectAll)
            {
                (Value as IList)?.Add(element.Value);
                _selectedOptionKeys.Add(option);
            }
        }
    }

    /// <summary>
    /// Bound as OnClick on every rendered option. In multiselect mode a click toggles the option;
    /// in single mode it replaces the selection and closes the panel.
    /// </summary>
    private void HandleItemClicked(int itemId)
    {
        if (_isMultiselect)
        {
            if (!_options.TryGetValue(itemId, out var element) || element == null)
            {
                return;
            }

            // Remove returns true when the key was present, so this flag means the item was
            // selected before the click and the click now deselects it.
            var itemStillSelected = _selectedOptionKeys.Remove(itemId);
            var elementType = element.Type;

            if (itemStillSelected)
            {
                switch (elementType)
                {
                    case Enums.SelectOptionType.SelectAll:
                        ClearAllSelectedOptions();
                        break;
                    case Enums.SelectOptionType.Basic:
                        // Removing any Basic option means not all of them are selected, so every
                        // SelectAll key is dropped before the list is rebuilt.
                        _selectedOptionKeys.RemoveWhere(key => _options.TryGetValue(key, out var option) && option?.Type == Enums.SelectOptionType.SelectAll);
                        // The whole list is rebuilt from the remaining keys, which drops the
                        // clicked value and leaves out any SelectAll entry's own value.
                        RemoveSelectedOption();
                        break;
                }
            }
            else
            {
                switch (elementType)
                {
                    case Enums.SelectOptionType.SelectAll:
                        SelectAllOptions();
                        break;
                    case Enums.SelectOptionType.Basic:
                        SelectBasicOption(itemId, element.Value);
                        break;
                }
            }
        }
        else
        {
            if (!_options.TryGetValue(itemId, out var element) || element == null)
            {
                return;
            }

            // Single selection always replaces the set with the one clicked key.
            _selectedOptionKeys = [itemId];
            // Convert.ChangeType needs TValue to be convertible to T; it throws when no conversion
            // exists.
            Value = (T)Convert.ChangeType(element.Value, typeof(T));
            // Closes through the Open setter after a single pick; the close itself completes later
            // in SetOpen.
            Open = false;

            if (!ServersideSearch)
            {
                SearchTerm = string.Empty;
            }
        }

        // Runs for both modes, after the set and Value have been updated.
        ValueChanged.InvokeAsync(Value);
        NotifyEditContext();
    }



    /// <summary>
    /// Does nothing without an EditContext, so validation is not triggered outside a form.
    /// </summary>
    private void NotifyEditContext()
    {
        if (EditContext == null)
        {
            return;
        }

        // For and CustomFieldIdentifier are not exclusive; when both are set, the edit context is
        // notified twice, once per field.
        if (For is not null)
        {
            // FieldIdentifier.Create resolves the model and the field name from the For
            // expression.
            EditContext.NotifyFieldChanged(FieldIdentifier.Create(For));
        }
        if (CustomFieldIdentifier.HasValue)
        {
            EditContext.NotifyFieldChanged(CustomFieldIdentifier.Value);
        }
    }

    /// <summary>
    /// The debounced action is marshalled back through InvokeAsync, because the timer callback runs
    /// off the renderer's context.
    /// </summary>
    private Action<TEvent> DebounceEvent<TEvent>(Action<TEvent> action, TimeSpan interval)
    {
        // The returned action wraps the given action, so callers receive an action of the same
        // shape.
        var debouncedAction = _debounceInstance.MakeDebouncedAction<TEvent>(arg =>
        {
            InvokeAsync(() =>
            {
                action(arg);
                StateHasChanged();
            });
        }, interval);

        return debouncedAction;
    }

    /// <summary>
    /// Each time this getter is read, it builds a new debounced action from the shared Debounce
    /// instance.
    /// </summary>
    private Action<ChangeEventArgs> HandleSearchInput
    {
        get
        {
            // BuildRenderTree binds the search input's oninput to this getter on every render,
            // which builds a new debounced action each time.
            return DebounceEvent<ChangeEventArgs>(evt =>
            {
                // Search input is applied 500 ms after the last keystroke.
                SearchTerm = evt.Value?.ToString() ?? "";
            }, TimeSpan.FromMilliseconds(500));
        }
    }

    /// <summary>
    /// The sequence is materialised once with ToList, so both results share one ordering. Example:
    /// with session keys {3} and the ordered list [5, 3, 1], the result is ([3], [5, 3, 1]).
    /// </summary>
    private (ICollection<KeyValuePair<int, SelectOptionValue<TValue, TData>>>, ICollection<KeyValuePair<int, SelectOptionValue<TValue, TData>>>) GetOptions(IEnumerable<KeyValuePair<int, SelectOptionValue<TValue, TData>>> options)
    {
        if (OrderQuery != null)
        {
            options = OrderQuery(options);
        }

        var list = options.ToList();

        // Item1 holds the options selected in this session, Item2 holds all of them; both follow
        // the OrderQuery order.
        return (
            [.. list.Where(o => _selectedOptionSessionKeys.Contains(o.Key))],
            list
        );
    }

    #endregion

    #region Lifecycle

    public override async Task SetParametersAsync(ParameterView parameters)
    {
        // The selection keys are rebuilt only when both Value and a non-null Options arrive in the
        // same parameter set; otherwise the previous keys and _options stay as they were.
        if (
          !parameters.TryGetValue<T>(nameof(Value), out var value) ||
          !parameters.TryGetValue<IDictionary<int, SelectOptionValue<TValue, TData>>>(nameof(Options), out var options) ||
          options == null
          )
        {
            await base.SetParametersAsync(parameters);
            return;
        }

        // Value and Options are read from the incoming parameters before base.SetParametersAsync
        // assigns them, so the keys are computed against the new options.
        if (_isMultiselect)
        {
            // Keys are rebuilt when the count differs or when any entry has no selected option
            // with the same value. A null list is treated as empty.
            var valueList = value as IList;
            // Example: a Value of [a, b] with keys {1, 2} whose options hold a and b needs no
            // rebuild, and the existing set is kept.
            if (valueList?.Count != _selectedOptionKeys.Count
                || valueList!.Cast<object?>().Any(entry => !_selectedOptionKeys.Any(key =>
                    options.TryGetValue(key, out var option) && option != null && Equals(option.Value, entry))))
            {
                var newKeys = new HashSet<int>();
                foreach (var item in valueList ?? new List<object?>())
                {
                    // An item with no matching option adds no key.
                    var matchKey = options.Where(x => Equals(x.Value.Value, item)).Select(x => (int?)x.Key).FirstOrDefault();
                    if (matchKey.HasValue)
                    {
                        newKeys.Add(matchKey.Value);
                    }
                }
                _selectedOptionKeys = newKeys;
            }

        }
        else
        {
            // In single mode, a value with no matching option leaves the previous key in place,
            // unless the value is null, which clears it.
            var containingKeys = options.Where(x => Equals(x.Value.Value, value)).ToArray();
            if (containingKeys.Length > 0)
            {
                // When several options hold the value, only the first key found is kept.
                _selectedOptionKeys = [containingKeys.First().Key];
            }

            if (value == null)
            {
                _selectedOptionKeys = [];
            }
        }

        // _options is replaced before base.SetParametersAsync, so the keys rebuilt above and the
        // options they point into are assigned in the same pass.
        _options = options;

        // Assigns Value, Options and the other parameters to their properties, which the two calls
        // below rely on.
        await base.SetParametersAsync(parameters);

        // The floating position is recomputed after every full parameter update, since new options
        // can change the list width and height.
        await InvokeAsync(SetFixedStyles);
        await InvokeAsync(StateHasChanged);
    }

    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
    }

    #endregion

    #region Styles

    /// <summary>
    /// The "my-4" fallback applies only when OuterClass is null; the default OuterClass already
    /// includes its own spacing.
    /// </summary>
    private string OuterWrapperClasses => $"relative {OuterClass ?? "my-4"}";

    private string WrapperClasses =>
        $"{CssClass} {WrapperCommonClass} {WrapperSizeClass} {WrapperStateClass} {WrapperTransitionClass}";

    private string WrapperCommonClass =>
        $"{WrapperClass} flex items-center border rounded outline-none";

    /// <summary>
    /// Sizes other than Medium and Large add no size classes.
    /// </summary>
    private string? WrapperSizeClass => Size switch
    {
        Enums.Size.Medium => "h-8 px-3",
        Enums.Size.Large => "h-10 px-3.5",
        _ => null,
    };

    private const string WrapperTransitionClass = "transition duration-200";

    /// <summary>
    /// Disabled takes precedence over focus, so a disabled control never shows the focus ring.
    /// </summary>
    private string WrapperStateClass
    {
        get
        {
            return (Disabled, _wrapperFocused) switch
            {
                (true, _) => "bg-gray-50 cursor-not-allowed !text-gray-600",
                (false, true) => WrapperFocusClass,
                (false, false) => "cursor-pointer border-gray-200/75 hover:border-gray-300/75 focus-visible:border-primary-400/50 focus-visible:ring-2 focus-visible:ring-primary-300 focus-visible:cursor-pointer",
            };
        }
    }

    private const string TextCommonClass = "border-0 ring-0 px-0 bg-transparent w-full";
    private const string TextTypographyClass = "font-medium placeholder-gray-600 truncate";
    private const string TextFocusClass = "focus:outline-none border-0 focus:ring-0";
    private const string TextActiveClass = "border-primary-400";
    private string TextClasses =>
        $"{TextCommonClass} {TextSizeClass} {TextTypographyClass} {TextDisabledClass} {TextFocusClass} {TextActiveClass}";

    private string DisplayValueClasses => DisplayValueClass + " " + DisplayValueDisabledClass + " pr-2";

    private string? TextSizeClass => Size switch
    {
        Enums.Size.Medium => "text-base",
        Enums.Size.Large => "text-md",
        _ => null,
    };

    private string DisplayValueDisabledClass => Disabled
        ? "text-gray-600"
        : "text-gray-950";

    private string TextDisabledClass => Disabled
        ? "text-gray-600"
        : "text-gray-950";

    private string SelectedOptionIconClasses => $"{SelectedOptionIconSizes} rounded-full object-contain border border-white bg-white";
    private string SelectedOptionOverflowIconClasses => $"{SelectedOptionIconSizes} flex justify-around items-center bg-gray-100 rounded-full object-contain text-gray-700 text-sm border border-white";
    /// <summary>
    /// Medium and every size other than Large or ExtraLarge get the 4-unit icon size.
    /// </summary>
    private string SelectedOptionIconSizes => Size switch
    {
        Enums.Size.Large => "w-5 h-5",
        Enums.Size.ExtraLarge => "w-6 h-6",
        _ => "w-4 h-4"
    };

    private string IconClasses => $"{IconClass} text-gray-600 {IconSizeClass}";

    private string? IconSizeClass => Size switch
    {
        Enums.Size.Medium => "ml-1.5",
        Enums.Size.Large => "ml-1.5",
        _ => null
    };

    /// <summary>
    /// Combines the caller's class with the z-index, placement, open state and animation classes
    /// derived below.
    /// </summary>
    private string OptionsOuterClasses => $"focus:bg-red-300 w-full bg-white ease-in-out duration-200 cursor-default {OptionsOuterClass} {OptionsZIndex} {OptionsBorderClass} {OptionsLocationClasses} {OptionsOpenClasses} {OptionsAnimationStyleClasses}";

    private string OptionsInnerClasses => OptionsInnerClass + " max-h-48 overflow-y-auto";

    /// <summary>
    /// A fixed panel with computed styles goes above its overlay (z-110 over z-100); otherwise z-20
    /// over z-10.
    /// </summary>
    private string? OptionsZIndex
    {
        get
        {
            if (!Open)
            {
                return null;
            }

            if (OpenFixed && !string.IsNullOrEmpty(_optionsStyles))
            {
                return "z-110";
            }

            return "z-20";
        }
    }

    /// <summary>
    /// Every Placement other than Top drops the panel below the wrapper.
    /// </summary>
    private string OptionsLocationClasses => Placement == Placement.Top
    ? "bottom-full mb-1.5"
    : "top-full mt-1.5";

    private string OptionsAnimationStyleClasses => OpenInline
    ? "overflow-hidden transition-max-height duration-700 ease-in-out"
    : "absolute left-0 transition-opacity duration-200";

    /// <summary>
    /// Inline mode collapses through max-height, while floating mode fades out and turns off
    /// pointer events so the hidden panel cannot be clicked.
    /// </summary>
    private string OptionsOpenClasses => (Open, OpenInline) switch
    {
        (true, false) => "opacity-100",
        (false, false) => "opacity-0 pointer-events-none",
        (true, true) => "max-h-500",
        (false, true) => "max-h-0 border-none"
    };


    private const string OptionsBorderClass = "rounded border border-gray-200 shadow-lg";

    /// <summary>
    /// Paired with OptionsZIndex so the panel always sits one layer above its overlay: z-110 over
    /// z-100, or z-20 over z-10.
    /// </summary>
    private string? OverlayZIndex
    {
        get
        {
            if (!Open)
            {
                return null;
            }

            if (OpenFixed && !string.IsNullOrEmpty(_optionsStyles))
            {
                return "z-100";
            }

            return "z-10";
        }
    }

    private string ValidationClasses => "mt-1.5 text-danger-300 " + ValidationSizeClass + " " + ValidationClass;

    /// <summary>
    /// Sizes other than Medium and Large yield null, which adds nothing when concatenated into
    /// ValidationClasses.
    /// </summary>
    private string ValidationSizeClass => Size switch
    {
        Enums.Size.Medium => "text-sm",
        Enums.Size.Large => "text-base",
        _ => null!,
    };

    private const string SearchWrapperBaseClasses = "flex items-center border rounded h-8 pl-3 transition duration-200";

    private string SearchWrapperClasses => $"{SearchWrapperFocusedClasses} {SearchWrapperBaseClasses}";


    private const string SearchClasses = "border-0 ring-0 px-0 bg-transparent w-full cursor-inherit font-medium placeholder-gray-600 text-base focus:outline-none border-0 focus:ring-0";
    /// <summary>
    /// Reuses the wrapper's focus classes so the search box looks the same when focused.
    /// </summary>
    private string SearchWrapperFocusedClasses => _searchFocused
        ? WrapperFocusClass
        : "border-gray-200/75 hover:border-gray-300/75";


    #endregion

    #region Rendering

    /// <summary>
    /// Both branches describe the option with the same fields. Selected is read from
    /// _selectedOptionKeys at render time, and OnClick routes to HandleItemClicked.
    /// </summary>
    private RenderFragment GetOption(KeyValuePair<int, SelectOptionValue<TValue, TData>> option)
    {
        if (Option != null)
        {
            return Option(new SelectOptionItem<TValue, TData>
            {
                Id = option.Key,
                Value = option.Value.Value,
                Data = option.Value.Data,
                DisplayValue = option.Value.DisplayValue,
                DisplaySubValue = option.Value.DisplaySubValue,
                Selected = _selectedOptionKeys.Contains(option.Key),
                ImageUrl = option.Value.ImageUrl,
                Multiselect = _isMultiselect,
                ShowCheckbox = ShowCheckboxes,
                ShowCheckCircle = ShowCheckCircle,
                ShowVerified = option.Value.ShowVerified,
                OnClick = EventCallback.Factory.Create<int>(this, HandleItemClicked)
            });
        }
        else
        {
            return RenderOption(option);
        }
    }

    #region Compiled Rendering
    /// <summary>
    /// "Option" is the parameter name that the component type in SelectOptionType must accept.
    /// </summary>
    private Dictionary<string, object> SelectOptionParameterBindings(KeyValuePair<int, SelectOptionValue<TValue, TData>> option)
    {
        var result = new Dictionary<string, object>
        {
            { "Option", new SelectOptionItem<TValue, TData> {
                Id = option.Key,
                Value = option.Value.Value,
                Data = option.Value.Data,
                DisplayValue = option.Value.DisplayValue,
                DisplaySubValue = option.Value.DisplaySubValue,
                Selected = _selectedOptionKeys.Contains(option.Key),
                ImageUrl = option.Value.ImageUrl,
                Multiselect = _isMultiselect,
                ShowCheckbox = ShowCheckboxes,
                ShowCheckCircle = ShowCheckCircle,
                ShowVerified = option.Value.ShowVerified,
                OnClick = EventCallback.Factory.Create<int>(this, HandleItemClicked)
            } }
        };

        if (SelectOptionParameters == null)
        {
            return result;
        }

        // Caller parameters override the built-in ones, including "Option", when the keys collide.
        foreach (var kvp in SelectOptionParameters)
        {
            result[kvp.Key] = kvp.Value;
        }

        return result;

    }

    /// <summary>
    /// Builds a DynamicComponent of SelectOptionType, fed by the bindings above.
    /// </summary>
    private RenderFragment RenderOption(KeyValuePair<int, SelectOptionValue<TValue, TData>> option) => __builder =>
    {
        __builder.OpenComponent<DynamicComponent>(101);
        __builder.AddComponentParameter(102, "Type", SelectOptionType);
        __builder.AddComponentParameter(103, "Parameters", SelectOptionParameterBindings(option));
        // Keying by option id keeps each option component's state attached to its option when
        // filtering or reordering changes positions.
        __builder.SetKey(option.Key);
        __builder.CloseComponent();
    };
    #endregion

    /// <summary>
    /// Renders an outer div holding an optional label row, the clickable wrapper with icons, text
    /// and suffix, the option panel with search, list and footer, the overlay, and the validation
    /// message.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", OuterWrapperClasses);

        if (!string.IsNullOrWhiteSpace(Label))
        {
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "flex items-center gap-x-2 mb-1.5");
            __builder.OpenComponent<global::DorvoVan.UI.Blazor.Components.Common.Inputs.Label>(4);
            __builder.AddComponentParameter(5, "Size", Size.Value);
            __builder.AddComponentParameter(6, "Class", LabelClass);
            __builder.AddComponentParameter(7, "Disabled", Disabled);
            __builder.AddComponentParameter(8, "Hint", Hint);
            __builder.AddAttribute(9, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(10, Label);
            }));
            __builder.CloseComponent();

            if (LabelTooltipContent != null)
            {
                __builder.OpenComponent<Tooltip.Tooltip>(11);
                __builder.AddComponentParameter(12, "WrapperClass", "flex items-center");
                __builder.AddComponentParameter(13, "Placement", LabelTooltipContentPlacement);
                __builder.AddAttribute(14, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<Icon.Icon>(15);
                    __builder2.AddComponentParameter(16, "Type", IconType.InfoCircle);
                    __builder2.AddComponentParameter(17, "Size", Enums.Size.Small);
                    __builder2.AddComponentParameter(18, "Class", "text-gray-800");
                    __builder2.CloseComponent();
                }));
                __builder.AddAttribute(19, "ContentRenderFragment", (RenderFragment)(__builder2 =>
                {
                    __builder2.AddContent(20, LabelTooltipContent);
                }));
                __builder.CloseComponent();
            }

            __builder.CloseElement();
        }

        __builder.OpenElement(21, "div");
        __builder.AddAttribute(22, "id", Id);
        __builder.AddAttribute(23, "class", WrapperClasses);
        __builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleInputClick));
        __builder.AddAttribute(25, "tabindex", "0");
        __builder.AddAttribute(26, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, HandleInputFocusIn));
        __builder.AddAttribute(27, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, HandleInputFocusOut));
        __builder.AddElementReferenceCapture(28, __value => _inputRef = __value);

        // Icons appear only when something is selected and Options is non-empty.
        if (_selectedOptionKeys.Any() && Options != null && Options.Count > 0)
        {
            __builder.OpenElement(29, "div");
            __builder.AddAttribute(30, "class", "flex flex-shrink-0 items-center -space-x-2 mr-2");

            foreach (var iconUrl in DisplayIconUrls)
            {
                __builder.OpenElement(31, "img");
                __builder.AddAttribute(32, "class", SelectedOptionIconClasses);
                __builder.AddAttribute(33, "src", iconUrl);
                __builder.AddAttribute(34, "alt", "");
                // Keys by URL; the URLs are unique because both of their sources come from sets.
                __builder.SetKey(iconUrl);
                __builder.CloseElement();
            }

            // DisplayIconUrls is already capped at _maxDisplayIcons, so this count never exceeds
            // it.
            if (DisplayIconUrls.Count() > _maxDisplayIcons)
            {
                __builder.OpenElement(35, "div");
                __builder.AddAttribute(36, "class", SelectedOptionOverflowIconClasses);
                __builder.OpenComponent<Icon.Icon>(37);
                __builder.AddComponentParameter(38, "Type", IconType.ThreeDots);
                __builder.AddComponentParameter(39, "Size", Enums.Size.ExtraSmall);
                __builder.CloseComponent();
                __builder.CloseElement();
            }

            __builder.CloseElement();
        }

        __builder.OpenElement(40, "span");
        __builder.AddAttribute(41, "class", TextClasses);

        if (_isMultiselect)
        {
            // Count ignores SelectAll keys. Zero shows the placeholder, one shows that option's
            // display text, and more shows either "All" or the number, depending on whether every
            // Basic option is selected.
            switch (Count)
            {
                case 0:
                    __builder.OpenElement(42, "span");
                    __builder.AddAttribute(43, "class", PlaceholderClass);
                    __builder.AddContent(44, Placeholder);
                    __builder.CloseElement();
                    break;
                case 1:
                    (Options ?? new Dictionary<int, SelectOptionValue<TValue, TData>>()).TryGetValue(_selectedOptionKeys.First(), out var selectedOption);
                    __builder.OpenElement(45, "span");
                    __builder.AddContent(46, selectedOption?.DisplayValue);
                    __builder.CloseElement();
                    break;
                default:
                    // Example: Options with 5 Basic entries and Count 5 renders "All Select" with
                    // the default MultiselectDisplayValue.
                    if (Count == Options?.Count(o => o.Value.Type == Enums.SelectOptionType.Basic))
                    {
                        __builder.OpenElement(47, "span");
                        __builder.AddContent(48, "All ");
                        __builder.AddContent(49, MultiselectDisplayValue);
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(50, "span");
                        __builder.AddContent(51, Count);
                        __builder.AddContent(52, " ");
                        __builder.AddContent(53, MultiselectDisplayValue);
                        __builder.CloseElement();
                    }
                    break;
            }
        }
        else
        {
            // Max picks one key when the set holds several; normally single mode holds at most
            // one.
            if (_selectedOptionKeys.Any() && Options != null && Options.TryGetValue(_selectedOptionKeys.Max(), out var selectedOption))
            {
                if (DisplayValuePrefix != null)
                {
                    __builder.OpenElement(54, "span");
                    __builder.AddAttribute(55, "class", DisplayValueClasses);
                    __builder.AddContent(56, DisplayValuePrefix);
                    __builder.CloseElement();
                }

                __builder.OpenElement(57, "span");
                __builder.AddContent(58, selectedOption.DisplayValue);
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(59, "span");
                __builder.AddAttribute(60, "class", "text-gray-600 " + PlaceholderClass);
                // Only single mode falls back to "Select..." when no placeholder is given.
                __builder.AddContent(61, Placeholder ?? "Select...");
                __builder.CloseElement();
            }
        }

        __builder.CloseElement();

        // SuffixContent replaces the open/close icon entirely.
        if (SuffixContent != null)
        {
            __builder.AddContent(62, SuffixContent);
        }
        else
        {
            __builder.OpenComponent<Icon.Icon>(63);
            // Shows OpenIconType while open and CloseIconType while closed.
            __builder.AddComponentParameter(64, "Type", Open ? OpenIconType : CloseIconType);
            __builder.AddComponentParameter(65, "Size", Size.Value);
            __builder.AddComponentParameter(66, "Class", IconClasses);
            __builder.CloseComponent();
        }

        __builder.CloseElement();
        __builder.AddMarkupContent(67, "\n\n    \n    ");

        __builder.OpenElement(68, "div");
        __builder.AddAttribute(69, "class", OptionsOuterClasses);
        // Null unless OpenFixed styles have been computed; after closing it holds whatever
        // ResetPlacementStyles returned.
        __builder.AddAttribute(70, "style", _optionsStyles);
        // Clicks inside the panel stop here, so they do not reach the overlay or the input toggle.
        __builder.AddEventStopPropagationAttribute(71, "onclick", true);
        __builder.AddElementReferenceCapture(72, __value => _optionsRef = __value);

        if (Searchable)
        {
            __builder.OpenElement(73, "div");
            __builder.AddAttribute(74, "class", "px-4 pt-4 pb-1 cursor-auto");
            // The search area also stops clicks from propagating, so typing or clicking in it
            // never toggles or closes the panel.
            __builder.AddEventStopPropagationAttribute(75, "onclick", true);
            __builder.OpenElement(76, "div");
            __builder.AddAttribute(77, "class", SearchWrapperClasses);
            __builder.OpenComponent<Icon.Icon>(78);
            __builder.AddComponentParameter(79, "Type", IconType.Search);
            __builder.AddComponentParameter(80, "Size", Enums.Size.Medium);
            __builder.AddComponentParameter(81, "Class", "text-gray-600 mr-1.5");
            __builder.CloseComponent();
            __builder.AddMarkupContent(82, "\n                    ");
            __builder.OpenElement(83, "input");
            __builder.AddAttribute(84, "placeholder", "Search");
            __builder.AddAttribute(85, "value", SearchTerm);
            // Bound to the debounced handler, so SearchTerm changes only after typing pauses.
            __builder.AddAttribute(86, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleSearchInput));
            __builder.AddAttribute(87, "class", SearchClasses);
            __builder.AddAttribute(88, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, HandleSearchFocusIn));
            __builder.AddAttribute(89, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, HandleSearchFocusOut));
            __builder.AddElementReferenceCapture(90, __value => _searchInputRef = __value);
            __builder.CloseElement();

            if (ServerOptionsLoading)
            {
                __builder.OpenComponent<Icon.Icon>(91);
                __builder.AddComponentParameter(92, "Type", IconType.Loader);
                __builder.AddComponentParameter(93, "Size", Size);
                __builder.AddComponentParameter(94, "Spin", true);
                __builder.AddComponentParameter(95, "Fill", Fill.Solid);
                __builder.AddComponentParameter(96, "Class", "text-gray-700 mr-2");
                __builder.CloseComponent();
            }

            __builder.CloseElement();
            __builder.CloseElement();
        }

        __builder.OpenElement(97, "div");
        __builder.AddAttribute(98, "class", OptionsInnerClasses);
        __builder.OpenElement(99, "div");
        __builder.AddAttribute(100, "class", "px-2 space-y-1 py-1");

        // Only Item2, the full filtered list, is rendered; the session subset is not used here.
        var filteredOptions = FilteredOptions.Item2;
        // Virtualize and the loop below render the same list; only the rendering strategy differs.
        if (Virtualize)
        {
            __builder.OpenComponent<Virtualize<KeyValuePair<int, SelectOptionValue<TValue, TData>>>>(104);
            __builder.AddComponentParameter(105, "Items", filteredOptions);
            __builder.AddAttribute(106, "ChildContent", (RenderFragment<KeyValuePair<int, SelectOptionValue<TValue, TData>>>)(option => __builder2 =>
            {
                __builder2.AddContent(107, GetOption(option));
            }));
            __builder.CloseComponent();
        }
        else
        {
            foreach (var option in filteredOptions)
            {
                __builder.AddContent(108, GetOption(option));
            }
        }

        __builder.CloseElement();
        __builder.CloseElement();

        // The footer appears for multiselect, which offers Clear All, or whenever Actions is
        // supplied.
        if (_isMultiselect || Actions != null)
        {
            __builder.OpenElement(109, "div");
            __builder.AddAttribute(110, "class", "flex items-center px-4 pb-2.5 pt-2.5 border-t border-gray-200 gap-x-2");

            if (_isMultiselect && ShowClearButton)
            {
                __builder.OpenElement(111, "div");
                __builder.AddAttribute(112, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClearAll));
                __builder.AddEventStopPropagationAttribute(113, "onclick", true);
                __builder.AddAttribute(114, "class", "cursor-pointer font-semibold text-primary-400 text-base");
                __builder.AddContent(115, "Clear All");
                __builder.CloseElement();
            }

            if (Actions != null)
            {
                __builder.AddContent(116, Actions);
            }

            __builder.CloseElement();
        }

        __builder.CloseElement();

        // The transparent overlay catches outside clicks to close a floating list; inline mode
        // does not need it.
        if (!OpenInline)
        {
            // Its z-index comes from OverlayZIndex, so it sits just below the panel while open.
            __builder.OpenComponent<Overlays.Overlay>(117);
            __builder.AddComponentParameter(118, "ZIndex", OverlayZIndex);
            __builder.AddComponentParameter(119, "Transparent", true);
            __builder.AddComponentParameter(120, "Class", "cursor-default");
            __builder.AddComponentParameter(121, "Absolute", false);
            __builder.AddComponentParameter(122, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleOverlayClick));
            __builder.AddComponentParameter(123, "Visible", Open);
            // Visibility changes made by the overlay are routed back through the Open setter, so
            // they run the same SetOpen logic.
            __builder.AddComponentParameter(124, "VisibleChanged", EventCallback.Factory.Create<bool>(this, __value => Open = __value));
            __builder.CloseComponent();
        }

        // Validation is rendered only when a field is bound, either through For or through
        // CustomFieldIdentifier.
        if (For != null || CustomFieldIdentifier.HasValue)
        {
            // Validation messages are hidden while the control is disabled.
            if (!Disabled)
            {
                __builder.OpenComponent<SingleValidationError<T>>(125);
                __builder.AddComponentParameter(126, "Class", ValidationClasses);
                __builder.AddComponentParameter(127, "Size", Size.Value);
                __builder.AddComponentParameter(128, "For", For);
                __builder.AddComponentParameter(129, "CustomFieldIdentifier", CustomFieldIdentifier);
                __builder.CloseComponent();
            }
        }

        __builder.CloseElement();
    }

    #endregion
}
