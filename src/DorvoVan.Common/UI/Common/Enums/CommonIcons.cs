namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Icons shared by several features, named by their use.
/// </summary>
public static class CommonIcons
{
    public static class Disclosure
    {
        /// <summary>
        /// The tools icon of the warnings that lead to a fix (the warning modal gives it its own
        /// margin).
        /// </summary>
        public const IconType Button = IconType.ToolsIcon;
    }
}
