/*
 * Holds the action bar's items, keyed by Guid, and exposes ActionBarUpdated for listeners that
 * re-render. An item comes either from a fragment component type with typed parameters or from a
 * raw RenderFragment. Items can be removed one at a time or all together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.ActionBar;

public interface IActionBarService : IDisposable
{
    IReadOnlyList<ActionBarItem> ReadableItems { get; }

    event Action ActionBarUpdated;

    void Add<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TFragment, TModel>(
        Guid id,
        TModel parameters,
        bool fixedWidth = false)
        where TFragment : ComponentBase, IActionBarFragment<TModel>;

    void Add(Guid id, RenderFragment content, bool fixedWidth = false);

    void Remove(Guid id);

    void RemoveAll();
}
