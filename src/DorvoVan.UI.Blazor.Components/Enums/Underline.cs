/*
 * When text is underlined; Off and Normal alias None and Hover and carry their descriptions.
 */
using System.ComponentModel;

namespace DorvoVan.UI.Blazor.Components.Enums;

public enum Underline
{
    [Description("none")]
    None,
    
    [Description("hover")]
    Hover,
    
    [Description("always")]
    Always,
    // Other names callers use.
    [Description("none")]
    Off = None,
    [Description("hover")]
    Normal = Hover
}
