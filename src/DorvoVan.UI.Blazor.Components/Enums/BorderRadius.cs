/*
 * Corner rounding steps with Description texts; Medium and MEDIUM are aliases of Default, sharing
 * its value and description.
 */
using System.ComponentModel;

namespace DorvoVan.UI.Blazor.Components.Enums;

public enum BorderRadius
{
    [Description("None")]
    None,
    
    [Description("Small")]
    Small,
    
    [Description("Default")]
    Default,
    
    [Description("Full")]
    Full,
    // Other names callers use.
    [Description("Default")]
    Medium = Default,
    [Description("Default")]
    MEDIUM = Default
}
