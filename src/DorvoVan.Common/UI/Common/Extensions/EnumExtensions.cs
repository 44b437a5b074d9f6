using System.ComponentModel;
using System.Reflection;
using DorvoVan.UI.Common.Enums.Attributes;

namespace DorvoVan.UI.Common.Extensions;

/// <summary>
/// Readers of the attributes placed on enum members. Every reader returns null (or the member
/// name, for the description) when the member carries no such attribute.
/// </summary>
public static class EnumExtensions
{
    /// <summary>
    /// The member's [Description] text, else its name.
    /// </summary>
    public static string ToDescriptionString(this Enum value)
        => value.GetFieldAttribute<DescriptionAttribute>()?.Description ?? value.ToString();

    public static int? GetPlatformId(this Enum value)
        => value.GetFieldAttribute<PlatformIdAttribute>()?.Id;

    public static string? GetIconUrl(this Enum value)
        => value.GetFieldAttribute<IconUrlAttribute>()?.Url;

    public static string? ExplorerBaseUrl(this Enum value)
        => value.GetFieldAttribute<ExplorerBaseUrlAttribute>()?.Url;

    /// <summary>
    /// The attribute on the member's field; null for a value that names no single member.
    /// </summary>
    public static TAttribute? GetFieldAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        => value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
}
