namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Transition styles used when content enters or leaves.
/// </summary>
public enum TransitionMode
{
    FadeInOut,
    ScaleInOut,
    SlideLeft,
    SlideRight    
}
