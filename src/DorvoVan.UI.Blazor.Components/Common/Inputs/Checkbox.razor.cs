/*
 * Renders a checkbox over a boolean input by building utility CSS class strings from Size, the
 * inherited Value and Disabled state, and a local focus flag. A transparent input is sized to
 * match the visible box, and separate strings style the wrapper, box, icon and label. FocusIn and
 * FocusOut toggle the focus flag, which only the focus classes read. AutoFocus is honoured once,
 * after the first render.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs;

public partial class Checkbox : CLInputBase<bool>, ISize {
    /// <summary>
    /// Set by FocusIn and FocusOut; only CheckboxFocusClasses reads it, so it changes styling and
    /// nothing else.
    /// </summary>
    private bool _focused;
    /// <summary>
    /// An ElementReference is only usable after the component has rendered, which is why autofocus
    /// waits for OnAfterRenderAsync.
    /// </summary>
    private ElementReference _inputElement;

    /// <summary>
    /// The input sits transparent at the box's top-left corner with the same size, so it can take
    /// clicks while the styled box shows.
    /// </summary>
    private const string InputBaseClasses = "absolute top-0 left-0 opacity-0";

    private const string CheckboxBaseClasses = "relative inline-flex justify-center rounded-sm";

    [Parameter]
    public Size? Size { get; set; } = Enums.Size.Medium;

    [Parameter]
    public string CheckboxClass { get; set; }

    [Parameter]
    public string WrapperClass { get; set; }

    private async Task FocusIn() {
        // The flag is set only after FocusAsync completes, so a failed focus leaves _focused
        // false.
        await _inputElement.FocusAsync();
        _focused = true;
    }

    private void FocusOut() {
        _focused = false;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender) {
        await base.OnAfterRenderAsync(firstRender);

        // Checking firstRender keeps autofocus from stealing focus again on every re-render.
        if (firstRender && AutoFocus) {
            await FocusIn();
        }
    }

    private string InputClasses =>
        $"{InputBaseClasses} {InputSizeClasses} {InputPointerClasses}";

    private string InputPointerClasses => Disabled ? "cursor-not-allowed" : "cursor-pointer";

    /// <summary>
    /// A null or unlisted Size falls back to the Medium size, and Large and ExtraLarge share h-5
    /// w-5.
    /// </summary>
    private string InputSizeClasses => Size switch {
        Enums.Size.Small => "h-3 w-3",
        Enums.Size.Medium => "h-4 w-4",
        Enums.Size.Large or Enums.Size.ExtraLarge => "h-5 w-5",
        _ => "h-4 w-4",
    };

    private string CheckboxClasses => $"{CheckboxBaseClasses} {CheckboxClass} {CheckboxSizeClasses} {CheckboxColorClasses} {CheckboxFocusClasses}";

    private string CheckboxSizeClasses => Size switch {
        Enums.Size.Small => "h-3 w-3",
        Enums.Size.Medium => "h-4 w-4",
        Enums.Size.Large or Enums.Size.ExtraLarge => "h-5 w-5",
        _ => "h-4 w-4",
    };

    /// <summary>
    /// All four bool pairs are matched, so no default arm is needed; for example, checked and
    /// enabled gives bg-primary-400.
    /// </summary>
    private string CheckboxColorClasses => (Value, Disabled) switch {
        (false, false) => "bg-gray-200 hover:ring-1 hover:ring-gray-500",
        (false, true) => "bg-gray-100",
        (true, false) => "bg-primary-400 hover:ring-2 hover:ring-primary-300",
        (true, true) => "bg-gray-300",
    };

    /// <summary>
    /// Only enabled, focused states add classes; every other case yields null, which interpolates
    /// as empty text in CheckboxClasses.
    /// </summary>
    private string CheckboxFocusClasses => (Value, Disabled, _focused) switch {
        (false, false, true) => "ring-2 ring-gray-500",
        (true, false, true) => "bg-primary-500",
        _ => null,
    };

    private string IconClasses => IconColorClasses ?? "";

    private string IconColorClasses => Disabled ? "text-gray-600" : "text-white";

    private string LabelClasses => $"{LabelSizeClasses} {LabelColorClasses} font-400";

    /// <summary>
    /// Unlike the box, the label tells Large (text-md) apart from ExtraLarge (text-xl).
    /// </summary>
    private string LabelSizeClasses => Size switch {
        Enums.Size.Small => "text-base",
        Enums.Size.Medium => "text-base",
        Enums.Size.Large => "text-md",
        Enums.Size.ExtraLarge => "text-xl",
        _ => "text-base",
    };

    private string LabelColorClasses => Disabled ? "text-gray-600" : "text-gray-950";

    private string WrapperClasses => $"{WrapperClass} {WrapperSizeClasses} {WrapperPointerClasses} inline-flex items-center";

    private string WrapperPointerClasses => Disabled ? "cursor-auto" : "cursor-pointer";

    private string WrapperSizeClasses => Size switch {
        Enums.Size.Small => "space-x-1.5",
        Enums.Size.Medium => "space-x-2",
        Enums.Size.Large or Enums.Size.ExtraLarge => "space-x-2.5",
        _ => "space-x-2",
    };

    /// <summary>
    /// Reuses the box size classes so the round label icon matches the box dimensions.
    /// </summary>
    private string LabelIconClasses => "bg-gray-200 rounded-full " + CheckboxSizeClasses;
}
