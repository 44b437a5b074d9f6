/*
 * Three debounce lengths in rising order: 200, 500 and 1000.
 */
namespace DorvoVan.UI.Blazor.Components.Common;

public static class Constants
{
    public const int DebounceInterval = 200;   
    public const int LongDebounceInterval = 500;   
    public const int ExtraLongDebounceInterval = 1000;
}
