namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Durations are given in milliseconds, for example Medium is 300.
/// </summary>
public enum AnimationDuration
{
    ExtraShort = 50,
    Short = 150,
    Medium = 300,
    Long = 500    
}
