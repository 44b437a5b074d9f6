namespace DorvoVan.UI.Common.Enums.Attributes;

/// <summary>
/// The platform id an enum member stands for; read with GetPlatformId().
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class PlatformIdAttribute : Attribute
{
    public PlatformIdAttribute(int id)
    {
        Id = id;
    }

    public int Id { get; }
}
