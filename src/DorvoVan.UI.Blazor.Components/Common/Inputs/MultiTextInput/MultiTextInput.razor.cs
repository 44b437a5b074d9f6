/*
 * Turns typed text into a list of tag-like entries. Each change event from the input is checked
 * for a trailing separator, which commits the text before it to the list. Losing focus commits
 * whatever text is still pending. The list lives in the bound Values parameter: every change
 * builds a new immutable list and hands it to ValuesChanged, and entries are removed through
 * per-index handlers. Focus state only drives the wrapper's border styling.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.MultiTextInput;

public partial class MultiTextInput : ComponentBase
{
    private ElementReference _inputElement;

    private bool _wrapperFocused = false;

    [Parameter]
    public IEnumerable<string> Values { get; set; } = Array.Empty<string>();

    [Parameter]
    public EventCallback<IEnumerable<string>> ValuesChanged { get; set; }

    [Parameter]
    public string Placeholder { get; set; }

    [Parameter]
    public AbstractValidator<string> Validator { get; set; }

    [Parameter]
    public Expression<Func<IEnumerable<string>>> For { get; set; }

    private IImmutableList<char> _spaceChars = ImmutableList.Create(' ', ',', '\t', '\r', '\n');

    /// <summary>
    /// Reading copies Values into an immutable list. Writing raises ValuesChanged without touching
    /// Values, so the new list appears only once the parent binds it back.
    /// </summary>
    private IImmutableList<string> _values
    {
        get => Values.ToImmutableList();
        set => ValuesChanged.InvokeAsync(value);
    }

    private string CurrentValue { get; set; }

    private void HandleKeyPress(ChangeEventArgs evt)
    {
        var value = evt.Value?.ToString();
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        // Only the final character decides whether the text is committed, so "red green," commits
        // "red green" as a single entry. A lone "," commits nothing but still clears the box.
        var lastChar = value.ToCharArray().Last();

        if (_spaceChars.Contains(lastChar))
        {
            var entry = evt.Value.ToString()[..^1];
            if (!string.IsNullOrEmpty(entry))
            {
                _values = _values.Add(entry);
            }
            CurrentValue = string.Empty;
        }
        else
        {
            CurrentValue = evt.Value?.ToString();
        }
    }

    /// <summary>
    /// Returns a handler that captures the index. If the index is out of range when the handler
    /// runs, the list is left unchanged.
    /// </summary>
    private Action RemoveValueAtIndex(int index) =>
        () =>
        {
            if (index >= 0 && index < _values.Count)
            {
                _values = _values.RemoveAt(index);
            }
        };

    private async Task FocusWrapper()
    {
        _wrapperFocused = true;
        await FocusIn();
    }

    private async Task FocusIn()
    {
        await _inputElement.FocusAsync();
        _wrapperFocused = true;
    }

    private void FocusOut()
    {
        _wrapperFocused = false;
        if (!string.IsNullOrEmpty(CurrentValue))
        {
            _values = _values.Add(CurrentValue);
            CurrentValue = string.Empty;
        }
    }

    private string WrapperClasses => $"flex flex-wrap gap-1.5 px-1.5 py-2 content-start border rounded min-h-[116px] max-w-[368px] transition duration-200 cursor-text {WrapperStateClass}";

    private string WrapperStateClass =>
        !_wrapperFocused
            ? "border-gray-200/75 hover:border-gray-300/75"
            : "border-primary-400/50 ring-2 ring-primary-300";
}
