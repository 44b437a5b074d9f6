namespace DorvoVan.UI.Common.Enums.Attributes;

/// <summary>
/// Base URL of the block explorer of an enum member; read with ExplorerBaseUrl().
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ExplorerBaseUrlAttribute : Attribute
{
    public ExplorerBaseUrlAttribute(string url)
    {
        Url = url;
    }

    public string Url { get; }
}
