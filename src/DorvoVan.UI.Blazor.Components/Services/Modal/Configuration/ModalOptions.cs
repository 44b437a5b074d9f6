/*
 * Holds per-modal display settings: flags for closing, header, fullscreen, overflow and transform
 * behaviour, class strings for width, height and padding, and animation duration and transition
 * modes. The copy constructor duplicates every property, so a copy can be adjusted without
 * changing the instance it came from.
 */
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

public class ModalOptions
{
    public bool DisableAutoClose { get; set; }

    public bool HideHeader { get; set; }

    public bool HideCloseButton { get; set; }

    public bool Fullscreen { get; set; }

    public bool AllowOverflow { get; set; }

    public bool RemoveTransform { get; set; }

    public string Width { get; set; } = "w-2/3 md:w-1/3";

    public string MinimalWidth { get; set; } = "min-w-5/6 sm:min-w-min";

    public string MaxHeight { get; set; } = "max-h-screen";

    public string Padding { get; set; } = "p-8";

    public AnimationDuration AnimationDuration { get; set; } = AnimationDuration.Medium;

    public TransitionMode TransitionInMode { get; set; } = TransitionMode.ScaleInOut;

    public TransitionMode TransitionOutMode { get; set; } = TransitionMode.ScaleInOut;

    /// <summary>
    /// All thirteen properties are copied, including AllowOverflow and RemoveTransform, which are
    /// assigned last.
    /// </summary>
    public ModalOptions(ModalOptions other)
    {
        this.DisableAutoClose = other.DisableAutoClose;
        this.HideHeader = other.HideHeader;
        this.HideCloseButton = other.HideCloseButton;
        this.Fullscreen = other.Fullscreen;
        this.Width = other.Width;
        this.MinimalWidth = other.MinimalWidth;
        this.MaxHeight = other.MaxHeight;
        this.Padding = other.Padding;
        this.AnimationDuration = other.AnimationDuration;
        this.TransitionInMode = other.TransitionInMode;
        this.TransitionOutMode = other.TransitionOutMode;
        this.AllowOverflow = other.AllowOverflow;
        this.RemoveTransform = other.RemoveTransform;
    }

    public ModalOptions()
    {
    }
}
