/*
 * Keeps a shared, changeable lookup from icon type to a set of strings.
 */
using System.Collections.Generic;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Components.Common.Icon;

internal static partial class Paths
{
    /// <summary>
    /// Starts empty, and neither the field nor the dictionary is read-only.
    /// </summary>
    internal static IDictionary<IconType, ISet<string>> Map = new Dictionary<IconType, ISet<string>>();
}
