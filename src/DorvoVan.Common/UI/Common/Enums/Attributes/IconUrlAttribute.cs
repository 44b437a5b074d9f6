namespace DorvoVan.UI.Common.Enums.Attributes;

/// <summary>
/// URL of the icon of an enum member; read with GetIconUrl().
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class IconUrlAttribute : Attribute
{
    public IconUrlAttribute(string url)
    {
        Url = url;
    }

    public string Url { get; }
}
