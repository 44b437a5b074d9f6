/*
 * Two shared class strings for dashboard sections: a bordered white panel and its uppercase
 * header.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard;

internal static class Constants
{
    internal const string SectionWrapper = "bg-white border border-gray-200 rounded p-6";
    internal const string SectionHeader = "text-base font-semibold text-gray-900 uppercase flex items-center";
}
