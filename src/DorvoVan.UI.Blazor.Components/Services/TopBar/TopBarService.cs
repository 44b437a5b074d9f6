using System;
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.TopBar;

/// <summary>
/// Holds the single banner shown at the top; Content is null while there is none.
/// </summary>
public class TopBarService : ITopBarService
{
    /// <summary>
    /// Null is a valid value here despite the non-nullable type, so check for null before
    /// rendering.
    /// </summary>
    public RenderFragment Content { get; private set; } = null!;

    public DisplayType DisplayType { get; private set; } = DisplayType.Info;

    public event Action? ContentUpdated;

    public void SetContent(string message, DisplayType displayType = DisplayType.Info)
    {
        // Each call replaces the previous banner, and the message is captured in the fragment.
        Content = builder => builder.AddContent(0, message);
        DisplayType = displayType;
        ContentUpdated?.Invoke();
    }

    public void SetContent<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TFragment>(
        string message, DisplayType displayType) where TFragment : ComponentBase, ITopBarFragment
    {
        Content = builder =>
        {
            // The sequence numbers are fixed because the fragment always has the same structure.
            builder.OpenComponent<TFragment>(0);
            builder.AddComponentParameter(1, nameof(ITopBarFragment.Message), message);
            builder.CloseComponent();
        };
        DisplayType = displayType;
        ContentUpdated?.Invoke();
    }

    public void ClearContent()
    {
        // DisplayType keeps its last value; only Content is cleared.
        Content = null!;
        ContentUpdated?.Invoke();
    }
}
