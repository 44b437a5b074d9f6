namespace DorvoVan.Common.Enums;

/// <summary>
/// What happened to the entity a change event is about.
/// </summary>
public enum DataChangeType
{
    Created = 0,
    Updated = 1,
    Deleted = 2,
}
