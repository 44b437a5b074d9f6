namespace DorvoVan.UI.Blazor.Components.Enums;

/// <summary>
/// Transition styles used when content enters or leaves.
/// </summary>
public enum TransitionMode
{
    FadeInOut,
    ScaleInOut,
    SlideLeft,
    SlideRight,
    // Other names callers use: modals without a transition of that kind fade in and out.
    SlideDown = FadeInOut, FlyBottom = FadeInOut, Transform = ScaleInOut    
}
