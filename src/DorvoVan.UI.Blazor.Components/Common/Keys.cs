/*
 * Names of keyboard keys as strings; only Tab is defined.
 */
namespace DorvoVan.UI.Blazor.Components.Common;

public static class Keys
{
    public const string Tab = "Tab";
}
