/*
 * Holds one shared message string describing an import the user cancelled.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features;

public static class Constants
{
    internal static string UserCancelledMessage = "User has cancelled the import";
}
