using System.ComponentModel;

namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Descriptions are the literal values of the anchor target attribute.
/// </summary>
public enum Target
{
    [Description("_blank")]
    Blank,
    
    [Description("_self")]
    Self,
    
    [Description("_parent")]
    Parent,
    
    [Description("_top")]
    Top,
    
    /// <summary>
    /// FrameName carries the literal text "framename", not the name of a real frame.
    /// </summary>
    [Description("framename")]
    FrameName,
    // Callers use None for "open here", the same as Self.
    [Description("_self")]
    None = Self
}
