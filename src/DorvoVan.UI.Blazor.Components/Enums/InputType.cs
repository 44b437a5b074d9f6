/*
 * Input kinds whose Description is the HTML input type, including datetime-local.
 */
using System.ComponentModel;

namespace DorvoVan.UI.Blazor.Components.Enums;

public enum InputType
{    
    [Description("text")]
    Text,
    
    [Description("password")]
    Password,
    
    [Description("date")]
    Date,
    
    [Description("datetime-local")]
    DateTimeLocal
}
