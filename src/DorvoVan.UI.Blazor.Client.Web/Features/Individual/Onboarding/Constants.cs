/*
 * Class strings for onboarding step layouts: a centered step wrapper, medium and large centered
 * content widths, a centered button row, and header and subheader text styles.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding;

internal static class Constants
{
    internal const string CenteredStepWrapper = "mx-auto my-auto p-8";
    internal const string CenteredStepContentMediumWrapper = "mb-3 md:mb-10 max-w-md text-center";
    internal const string CenteredStepContentLargeWrapper = "mb-10 max-w-5xl text-center";
    internal const string CenteredButtonWrapper = "mb-4 max-w-xs flex flex-row mx-auto justify-center items-center space-x-2";
    internal const string StepHeader = "mb-2.5 text-3xl text-gray-950 font-bold";
    internal const string StepSubHeader = "mb-2.5 text-lg text-gray-800 font-normal";
}
