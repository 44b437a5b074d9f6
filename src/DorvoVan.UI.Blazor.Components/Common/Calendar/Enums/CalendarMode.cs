/*
 * The levels a calendar can show: days, months or years.
 */
namespace DorvoVan.UI.Blazor.Components.Common.Calendar.Enums;

public enum CalendarMode
{
    Day,
    Month,
    Year
}
