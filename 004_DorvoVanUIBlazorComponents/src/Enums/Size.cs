namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Size steps ordered from smallest to largest.
/// </summary>
public enum Size
{
    ExtraSmall,
    Small,
    Medium,
    Large,
    ExtraLarge 
}
