/*
 * Utility CSS classes for a sidebar that is hidden below the md breakpoint and shown as a column
 * from md up.
 */
namespace DorvoVan.UI.Blazor.Components.Helpers;

public static class LeftSideBar
{
    public const string Default = "hidden md:flex md:flex-col md:w-64 lg:flex-shrink-0 lg:w-72 border-r";
}
