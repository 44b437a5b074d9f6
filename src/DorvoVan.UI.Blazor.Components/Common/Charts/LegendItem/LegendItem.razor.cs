/*
 * Renders one chart legend entry: a coloured dot, a name, a value and a percent change coloured by
 * its sign. The caller's Class and LegendItemColor are spliced straight into class strings, so
 * LegendItemColor is used as a CSS class name rather than a colour value.
 */
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Charts.LegendItem;

public partial class LegendItem
{
    private const string ValueWrapperClasses =
        "flex flex-row text-xl sm:text-2xl sm:font-medium font-regular text-gray-700 sm:text-gray-950 justify-start items-center flex-shrink-0 max-w-[60%] sm:max-w-full truncate";

    [Parameter]
    public string? Value { get; set; }

    [Parameter]
    public string? LegendItemName { get; set; }

    [Parameter]
    public string? PercentChange { get; set; }

    [Parameter]
    public string? LegendItemColor { get; set; }

    [Parameter]
    public string? Class { get; set; }

    private string WrapperClasses
    {
        get
        {
            return Class + " flex sm:block flex-nowrap flex-row-reverse justify-between h-16 sm:h-auto sm:mr-9 px-6 sm:px-0";
        }
    }

    private string CircleClasses
    {
        get
        {
            return "w-1.5 h-1.5 mr-2 " + LegendItemColor + " rounded-full flex-shrink-0";
        }
    }

    private string PercentChangeClass
    {
        get
        {
            // The first character picks the colour: "+4.2%" gives text-success-300 and "-1%" gives
            // text-danger-300. Only a null PercentChange yields null here; an empty string yields
            // '\0' and falls through to gray.
            string percentClasses = PercentChange?.FirstOrDefault() switch
            {
                '+' => "text-success-300",
                '-' => "text-danger-300",
                null => string.Empty,
                _ => "text-gray-700"
            };

            return "ml-1.5 text-base font-medium " + percentClasses;
        }
    }
}
