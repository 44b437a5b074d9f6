/*
 * Bundles several disposables so one Dispose call disposes each in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorvoVan.UI.State.Infrastructure.Loading.Models;

public class DisposableGroup : IDisposable
{
    private readonly IReadOnlyList<IDisposable> _disposables;

    public DisposableGroup(IEnumerable<IDisposable> disposables)
    {
        // Copying enumerates the source once, so a lazy query is not run again at disposal.
        _disposables = disposables.ToList();
    }

    public void Dispose()
    {
        foreach (var disposable in _disposables)
            disposable.Dispose();
    }
}
