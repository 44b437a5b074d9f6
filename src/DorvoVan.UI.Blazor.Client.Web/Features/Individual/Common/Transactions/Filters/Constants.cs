/*
 * Class strings for the transaction filter toggle buttons, their loading skeletons and wrappers,
 * plus the skeleton placeholder count.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

internal static class Constants
{
    internal const string ToggleButtonSkeletonHeight = "h-5";
    internal const string ToggleButtonSkeletonWidth = "w-20";
    internal const string ToggleButtonSkeletonClass = "rounded self-center";
    internal const string OuterFilterWrapper = "px-8 py-5 border-b border-gray-200";
    internal const string InnerToggleButtonWrapper = "flex flex-wrap pt-2.5 gap-2.5";
    internal const int LoadingPlaceholderCount = 8;
}
