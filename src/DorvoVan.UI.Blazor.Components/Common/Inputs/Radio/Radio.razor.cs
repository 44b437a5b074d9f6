/*
 * Renders one radio input with an optional label and ties it to a cascaded RadioGroup<T>. On init
 * it registers itself with the group, passing the Selected parameter. On click it hands itself to
 * the group, and on dispose it unregisters. The checked state shown comes from the private
 * _selected flag, which changes only through SetSelected. Focus events toggle _focused, and the
 * class properties turn Size, Disabled, _selected and _focused into Tailwind-style class strings.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Radio;

public class Radio<T> : CLComponentBase, ISize, IDisposable
{
    /// <summary>
    /// Drives the rendered checked attribute and the color and focus classes. The Selected
    /// parameter itself is never read while rendering.
    /// </summary>
    private bool _selected;

    private bool _focused;

    /// <summary>
    /// Captured during rendering; FocusIn needs it to move browser focus onto the input.
    /// </summary>
    private ElementReference _inputElement;

    /// <summary>
    /// Supplied by an enclosing RadioGroup&lt;T&gt; and may be null; every use here checks for
    /// that.
    /// </summary>
    [CascadingParameter]
    internal RadioGroup<T> RadioGroup { get; set; }

    [Parameter]
    public RenderFragment ChildContent { get; set; }

    [Parameter]
    public T Option { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool Selected { get; set; }

    [Parameter]
    public Size? Size { get; set; } = Enums.Size.Medium;

    /// <summary>
    /// Holds a fresh GUID per instance unless one is given, so the label's for attribute always
    /// matches this input's id.
    /// </summary>
    [Parameter]
    public string Id { get; set; } = Guid.NewGuid().ToString();

    [Parameter]
    public string InputClass { get; set; }

    private async Task FocusIn()
    {
        // Focus is moved first, and _focused turns on only after that call completes, so focus
        // styling follows the real focus.
        await _inputElement.FocusAsync();
        _focused = true;
    }

    private void FocusOut() => _focused = false;

    /// <summary>
    /// Without a group the click does nothing here; with one, this radio is handed to the group to
    /// select.
    /// </summary>
    private Task OnClick() => RadioGroup == null ? Task.CompletedTask : RadioGroup.SetSelectedRadio(this);

    /// <summary>
    /// Change the selected state of the radio button
    /// </summary>
    /// <param name="value">New selected state</param>
    internal void SetSelected(bool value)
    {
        _selected = value;
    }

    #region Lifecycle Methods

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        if (RadioGroup != null)
        {
            // Registration happens once, with the Selected value as it was at initialization.
            await RadioGroup.RegisterRadioAsync(this, Selected);
        }
    }

    /// <summary>
    /// Unregisters only when a group is present; the component holds nothing else to release.
    /// </summary>
    public void Dispose() => RadioGroup?.UnregisterRadio(this);

    #endregion


    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literal constants so Blazor's diffing matches the same frames on
        // every render.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClasses);

        builder.OpenElement(2, "input");
        builder.AddAttribute(3, "type", "radio");
        // Radios in one group share the group's name, so the browser treats them as one exclusive
        // set; without a group the name is null.
        builder.AddAttribute(4, "name", RadioGroup?.Name);
        builder.AddAttribute(5, "class", InputClasses);
        builder.AddAttribute(6, "checked", _selected);
        builder.AddAttribute(7, "id", Id);
        builder.AddAttribute(8, "disabled", Disabled);
        builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddAttribute(10, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, FocusIn));
        builder.AddAttribute(11, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, FocusOut));
        builder.AddElementReferenceCapture(12, value => _inputElement = value);
        builder.CloseElement();

        // The label is rendered only with child content, and its for attribute ties clicks on the
        // text to the input.
        if (ChildContent != null)
        {
            builder.OpenElement(13, "label");
            builder.AddAttribute(14, "for", Id);
            builder.AddAttribute(15, "class", LabelClasses);
            builder.AddContent(16, ChildContent);
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    #endregion


    #region CSS classes

    private string WrapperClasses =>
        $"{Class} {WrapperBaseClasses} {WrapperSizeClasses} {WrapperPointerClasses}";

    private string WrapperBaseClasses => $"inline-flex items-center";

    private string WrapperPointerClasses => Disabled ? "cursor-auto" : "cursor-pointer";

    /// <summary>
    /// Only Medium and Large are named here; Small, ExtraLarge and null all fall back to space-x-2.
    /// </summary>
    private string WrapperSizeClasses => Size switch
    {
        Enums.Size.Medium => "space-x-2",
        Enums.Size.Large => "space-x-2.5",
        _ => "space-x-2"
    };

    private string InputClasses =>
        $"{InputClass} {InputSizeClasses} {InputPointerClasses} {InputColorClasses} {InputFocusClasses}";

    private string InputPointerClasses => Disabled ? "cursor-auto" : "cursor-pointer";

    /// <summary>
    /// A null Size falls back to Medium's h-4 w-4.
    /// </summary>
    private string InputSizeClasses => Size switch
    {
        Enums.Size.Small => "h-3 w-3",
        Enums.Size.Medium => "h-4 w-4",
        Enums.Size.Large => "h-5 w-5",
        Enums.Size.ExtraLarge => "h-6 w-6",
        _ => "h-4 w-4"
    };

    private string InputColorClasses
    {
        get
        {
            // For example, selected and enabled gives bg-primary-400 with a 2-wide primary ring on
            // hover, while selected and disabled reaches the default arm and gives bg-gray-300.
            return _selected switch
            {
                false when !Disabled => "bg-gray-200 hover:ring-1 hover:ring-gray-500",
                true when !Disabled => "bg-primary-400 hover:ring-2 hover:ring-primary-300",
                false when Disabled => "bg-gray-100",
                _ => "bg-gray-300"
            };
        }
    }

    private string InputFocusClasses
    {
        get
        {
            // Disabled radios get no focus styling even when _focused is set. An unfocused radio
            // yields null, which interpolates as empty text in InputClasses.
            return _selected switch
            {
                false when Disabled => null,
                false when _focused => "ring-2 ring-gray-500",
                true when Disabled => null,
                true when _focused => "bg-primary-500",
                _ => null
            };
        }
    }

    private string LabelClasses => $"{LabelBaseClasses} {LabelSizeClasses} {LabelColorClasses}";

    private string LabelBaseClasses => $"font-400";

    /// <summary>
    /// Only Large changes the text size; every other value, null included, uses text-base.
    /// </summary>
    private string LabelSizeClasses => Size switch
    {
        Enums.Size.Medium => "text-base",
        Enums.Size.Large => "text-md",
        _ => "text-base"
    };

    private string LabelColorClasses => Disabled ? "text-gray-600" : "text-gray-950";

    #endregion
}
