/*
 * Builds the CSS utility-class strings for a boolean switch input from the Class, Size, Value and
 * Disabled parameters. Every class string is a computed property, so each read reflects the
 * current parameter values and nothing is cached. Size drives the track, knob, icon, label text
 * and spacing classes. Value and Disabled together choose the colour classes, and Disabled alone
 * picks the cursor and label colour.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs;

public partial class Switch : CLInputBase<bool>, ISize
{
    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public Size? Size { get; set; } = DorvoVan.UI.Blazor.Components.Enums.Size.Medium;

    /// <summary>
    /// A null Class interpolates as empty text, which leaves only a leading space.
    /// </summary>
    private string WrapperClasses => $"{Class} {WrapperBaseClasses} {WrapperPointerClasses}";
    private string WrapperBaseClasses => "inline-flex relative items-center";
    private string WrapperPointerClasses => Disabled ? "cursor-not-allowed" : "cursor-pointer";

    /// <summary>
    /// The checkbox is visually hidden but marked as a peer, so the track's peer-checked and
    /// peer-focus classes follow its state.
    /// </summary>
    private string CheckboxClasses => "sr-only peer";

    private string SwitchClasses => $"{SwitchBaseClasses} {SwitchSizeClasses} {SwitchColorClasses}";
    private string SwitchBaseClasses => "bg-transparent ring-1 rounded-full " + SwitchPeerBaseClasses + " " + SwitchAfterBaseClasses;
    private string SwitchPeerBaseClasses => "peer peer-focus:outline-none peer-checked:after:translate-x-full peer-focus:ring-1.5";
    private string SwitchAfterBaseClasses => "after:transition-all after:border after:rounded-full after:content-[''] after:absolute";
    /// <summary>
    /// Large and ExtraLarge share one track size. A null Size falls through to the default branch,
    /// which repeats the Medium classes.
    /// </summary>
    private string SwitchSizeClasses => Size switch
    {
        (Enums.Size.Small) => "w-9 h-5 after:top-[2px] after:left-[2px] after:h-4 after:w-4",
        (Enums.Size.Medium) => "w-11 h-6 after:top-[2px] after:left-[2px] after:h-5 after:w-5",
        (Enums.Size.Large or Enums.Size.ExtraLarge) => "w-14 h-7 after:top-0.5 after:left-[4px] after:h-6 after:w-6",
        _ => "w-11 h-6 after:top-[2px] after:left-[2px] after:h-5 after:w-5"
    };
    /// <summary>
    /// Both disabled cases produce identical classes, so a disabled switch looks the same whether
    /// on or off; (true, true) reaches the default branch.
    /// </summary>
    private string SwitchColorClasses => (Value, Disabled) switch
    {
        (false, false) => "hover:ring-1 hover:ring-gray-600 ring-gray-700 after:bg-gray-700 peer-checked:after:border-gray-700 peer-focus:peer-checked:ring-gray-600",
        (true, false) => "hover:ring-2 hover:ring-success-200 ring-success-300 peer-checked:after:bg-success-300 peer-checked:after:border-success-300 peer-focus:peer-checked:ring-success-200",
        (false, true) => "ring-gray-500 after:bg-gray-500 peer-checked:after:border-gray-500 peer-focus:peer-checked:ring-gray-600",
        _ => "ring-gray-500 after:bg-gray-500 peer-checked:after:border-gray-500 peer-focus:peer-checked:ring-gray-600"
    };

    private string LabelWrapperClasses => $"{LabelSpacingClasses} flex items-center gap-x-2";
    private string LabelClasses => $"{LabelBaseClasses} {LabelSizeClasses} {LabelColorClasses}";

    private string LabelColorClasses => Disabled ? "text-gray-600" : "text-gray-950";
    private string LabelIconClasses => "bg-gray-200 rounded-full " + LabelIconSizeClasses;
    private string LabelBaseClasses => "font-400";
    /// <summary>
    /// Small and null get the default h-4 w-4, the same as Medium.
    /// </summary>
    private string LabelIconSizeClasses => Size switch
    {
        (Enums.Size.Medium) => "h-4 w-4",
        (Enums.Size.Large or Enums.Size.ExtraLarge) => "h-5 w-5",
        _ => "h-4 w-4"
    };
    private string LabelSizeClasses => Size switch
    {
        (Enums.Size.Medium) => "text-base",
        (Enums.Size.Large) => "text-md",
        (Enums.Size.ExtraLarge) => "text-xl",
        _ => "text-base"
    };
    private string LabelSpacingClasses => Size switch
    {
        (Enums.Size.Medium) => "ml-2",
        (Enums.Size.Large or Enums.Size.ExtraLarge) => "ml-2.5",
        _ => "ml-2"
    };
}
