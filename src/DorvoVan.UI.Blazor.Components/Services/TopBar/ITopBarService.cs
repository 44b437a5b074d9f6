/*
 * Holds the top bar's current content and display type, and raises ContentUpdated for listeners.
 * Content comes from a plain message, with Info as the default type, or from a fragment component
 * given that message. ClearContent removes it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.TopBar;

public interface ITopBarService
{
    RenderFragment Content { get; }

    DisplayType DisplayType { get; }

    event Action ContentUpdated;

    void SetContent(string message, DisplayType displayType = DisplayType.Info);

    void SetContent<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TFragment>(
        string message, DisplayType displayType) where TFragment : ComponentBase, ITopBarFragment;

    void ClearContent();
}
