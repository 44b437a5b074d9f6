/*
 * Immediate or delayed input updates; Text and Decimal alias Default, while Debounce and Search
 * alias Debounced.
 */
using System.ComponentModel;

namespace DorvoVan.UI.Blazor.Components.Enums;

public enum InputMode
{
    [Description("Input value is updated immediately")]
    Default,
    
    [Description("Input value is updated after a delay")]
    Debounced,
    // Other names callers use.
    Text = Default, Decimal = Default, Debounce = Debounced, Search = Debounced
}
