/*
 * Coordinates a set of child radios that register and unregister themselves, keeping one selected
 * radio and mirroring its option into the bound Value. Selecting, whether by radio or by value,
 * marks every registered radio as selected or not, raises ValueChanged only when the value
 * actually differs, and then re-renders. The remaining members derive CSS classes from layout,
 * size and disabled state.
 */
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Radio;

public partial class RadioGroup<T> : CLInputBase<T>, ISize
{
    private readonly HashSet<Radio<T>> _radios = new();

    private Radio<T> _selectedRadio;

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public string Name { get; set; } = Guid.NewGuid().ToString();

    [Parameter]
    public string WrapperClass { get; set; }

    [Parameter]
    public string RadioGroupClass { get; set; }

    [Parameter]
    public Size? Size { get; set; } = Enums.Size.Medium;

    [Parameter]
    public LayoutDirection LayoutDirection { get; set; }

    public async Task SetSelectedRadio(T value)
    {
        // The first registered radio whose option compares equal is chosen. If none matches,
        // nothing changes.
        var selectedRadio = _radios.FirstOrDefault(o => ValueEquals(o.Option, value));
        if (selectedRadio is { })
        {
            await SetSelectedRadio(selectedRadio);
        }
    }

    private async Task SetSelectedValue(T value)
    {
        if (!ValueEquals(Value, value))
        {
            Value = value;
            await ValueChanged.InvokeAsync(Value);
        }
    }

    internal async Task SetSelectedRadio(Radio<T> radio)
    {
        // Reselecting the current radio returns early, so no value update or re-render happens.
        if (_selectedRadio != radio)
        {
            _selectedRadio = radio;
            foreach (var r in _radios)
            {
                r.SetSelected(r == _selectedRadio);
            }

            await SetSelectedValue(GetValueOrDefault(_selectedRadio));
            StateHasChanged();
        }
    }

    internal Task RegisterRadioAsync(Radio<T> radio, bool selected)
    {
        _radios.Add(radio);
        // Unselected radios are only recorded. A radio that registers as selected takes the
        // selection from any earlier one.
        if (!selected)
        {
            return Task.CompletedTask;
        }

        return SetSelectedRadio(radio);
    }

    internal void UnregisterRadio(Radio<T> radio)
    {
        _radios.Remove(radio);
        // Clears the selection but leaves Value as it was.
        if (_selectedRadio == radio)
        {
            _selectedRadio = null;
        }
    }

    private T GetValueOrDefault(Radio<T> radio) => radio == null ? default : radio.Option;

    private bool ValueEquals(T value1, T value2) => EqualityComparer<T>.Default.Equals(value1, value2);

    private string WrapperClasses => $"{WrapperClass} {WrapperBaseClasses}";

    private string WrapperBaseClasses => $"flex-col items-center my-4";

    private string RadioGroupClasses => $"flex {RadioGroupClass} {RadioLayoutClasses}";

    private string RadioLayoutClasses =>
        LayoutDirection switch
        {
            LayoutDirection.Row => "flex-row space-x-2",
            LayoutDirection.Column => "flex-col space-y-2",
            _ => null
        };

    private string LabelClass => $"mb-1.5 {LabelPointerClasses}";

    private string LabelIconClass => $"mr-1.5";

    private string LabelPointerClasses => Disabled == true ? "cursor-auto" : "cursor-pointer";

    private string ValidationClasses => $"mt-2 text-danger-300 {TextSizeClass} {ValidationClass}";

    /// <summary>
    /// Only Medium gives text-sm. Null and every other size fall back to text-base.
    /// </summary>
    private string TextSizeClass =>
        Size switch
        {
            Enums.Size.Medium => "text-sm",
            _ => "text-base",
        };
}
