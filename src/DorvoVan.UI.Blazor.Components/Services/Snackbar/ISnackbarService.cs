using System;
using System.Collections.Generic;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.Snackbar;

/// <summary>
/// Holds the visible notifications; SnackbarUpdated signals that the host should re-render.
/// </summary>
public interface ISnackbarService : IDisposable
{
    IEnumerable<SnackbarItem> ReadableItems { get; }

    event Action SnackbarUpdated;

    /// <summary>
    /// iconAtStart places the icon before the content; fixedWidth stops the notification from
    /// sizing to its content; autoRemove false keeps it shown until newer notifications push it out.
    /// </summary>
    void Add(RenderFragment content,
        DisplayType displayType,
        bool iconAtStart = true,
        bool fixedWidth = false,
        bool autoRemove = true);

    void Add(string message,
        DisplayType displayType,
        bool iconAtStart = true,
        bool fixedWidth = false,
        bool autoRemove = true);
}
