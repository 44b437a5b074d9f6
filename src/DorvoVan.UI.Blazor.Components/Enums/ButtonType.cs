/*
 * Button kinds whose Description gives the HTML button type attribute value.
 */
using System.ComponentModel;

namespace DorvoVan.UI.Blazor.Components.Enums;

public enum ButtonType
{
    [Description("button")] 
    Button,
    
    [Description("submit")]
    Submit,
    
    [Description("reset")]
    Reset
}
