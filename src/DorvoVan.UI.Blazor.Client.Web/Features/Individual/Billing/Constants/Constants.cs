/*
 * CSS utility class strings for the billing modal wrapper, its background and header, and the
 * billing layout's header wrapper and title styles.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Constants;
public static class Constants
{
    public const string BillingModalWrapperClass = "flex flex-col items-center justify-center w-full p-4 md:p-16 max-w-7xl mx-auto";
    public const string BillingModalWrapperBackgroundClass = "bg-gray-100";
    public const string BillingModalHeaderClass = "pb-0";
    public const string BillingLayoutHeaderWrapperClass = "flex flex-col items-center text-center max-w-178";
    public const string BillingLayoutHeaderSmallTitleClass = "font-semibold text-lg text-gray-600 uppercase";
    public const string BillingLayoutHeaderMainTitleClass = "font-medium text-5xl text-gray-950 pt-4.5 pb-3";
    /// <summary>
    /// Uses the same text styles as the base subtitle class below, plus bottom padding that grows
    /// at the md breakpoint.
    /// </summary>
    public const string BillingLayoutHeaderSubTitleClass = "font-normal text-2xl text-gray-900 leading-8 pb-4 md:pb-16";
    public const string BillingLayoutHeaderSubTitleBaseClass = "font-normal text-2xl text-gray-900 leading-8";
}
