/*
 * Format strings matching the HTML date and datetime-local input value formats.
 */
namespace DorvoVan.UI.Blazor.Components.Common.Inputs.DateTimeInput;

public static class Constants
{
    public const string InputDateFormat = "yyyy-MM-dd";
    public const string InputDateTimeFormat = "yyyy-MM-ddTHH:mm";
}
