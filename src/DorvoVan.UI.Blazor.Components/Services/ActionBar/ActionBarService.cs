/*
 * Keeps the ordered list of action bar items, adding new ones at the end and hiding older ones
 * once the visible limit is reached. A recursive reader-writer lock guards the list because items
 * report their removal from their own timer threads, and readers get a copied snapshot.
 * ActionBarUpdated is raised after each change, outside the lock. Remove does not drop an item
 * directly: it starts the item's hide stages, and the item's Removed event later calls OnRemove,
 * which unhooks, disposes and deletes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using DorvoVan.UI.Blazor.Components.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Options;

namespace DorvoVan.UI.Blazor.Components.Services.ActionBar;

public class ActionBarService : IActionBarService, IDisposable
{
  public ActionBarService(IOptions<ActionBarOptions> options)
  {
    Lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
    Options = options.Value;
    Items = new List<ActionBarItem>();
  }

  private ReaderWriterLockSlim Lock { get; }
  private ActionBarOptions Options { get; }
  private List<ActionBarItem> Items { get; }
  /// <summary>
  /// The lock guards the copy of the list. The caller gets a snapshot back, so enumerating it does
  /// not hold the lock.
  /// </summary>
  public IReadOnlyList<ActionBarItem> ReadableItems
  {
    get
    {
      Lock.EnterReadLock();

      try
      {
        return Items.ToList();
      }
      finally
      {
        Lock.ExitReadLock();
      }
    }
  }

  public event Action? ActionBarUpdated;

  public void Add<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.All)] TFragment, TModel>(Guid id, TModel parameters, bool fixedWidth = false)
    where TFragment : ComponentBase, IActionBarFragment<TModel>
  {
    RenderFragment fragment = builder =>
    {
      builder.OpenComponent<TFragment>(0);
      builder.AddAttribute(1, nameof(IActionBarFragment<TModel>.Id), id);
      builder.AddAttribute(2, nameof(IActionBarFragment<TModel>.Parameters), parameters);
      // After rendering, the component instance is stored on the item with the matching id. If no
      // item has that id, nothing is stored.
      builder.AddComponentReferenceCapture(3, componentReferenceCaptureAction =>
      {
        ActionBarItem? item = Items.FirstOrDefault(o => o.Id == id);
        if (item != null)
        {
          item.ComponentReference = componentReferenceCaptureAction as TFragment;
        }
      });
      builder.CloseComponent();
    };

    AddItem(new ActionBarItem
    {
      Id = id,
      Content = fragment,
      FixedWidth = fixedWidth,
      ShowTransitionDuration = Options.ShowTransitionDuration,
      HideTransitionDuration = Options.HideTransitionDuration
    });
  }

  public void Add(Guid id, RenderFragment content, bool fixedWidth = false)
  {
    AddItem(new ActionBarItem
    {
      Id = id,
      Content = content,
      FixedWidth = fixedWidth,
      ShowTransitionDuration = Options.ShowTransitionDuration,
      HideTransitionDuration = Options.HideTransitionDuration
    });
  }

  public void Remove(Guid id)
  {
    Lock.EnterWriteLock();

    try
    {
      ActionBarItem? item = Items.FirstOrDefault(i => i.Id == id);
      item?.Hide();
    }
    finally
    {
      Lock.ExitWriteLock();
    }

    ActionBarUpdated?.Invoke();
  }

  public void RemoveAll()
  {
    // Iterates a snapshot, so the loop holds no lock while Remove takes the write lock.
    foreach (ActionBarItem item in ReadableItems)
    {
      Remove(item.Id);
    }
  }

  private void AddItem(ActionBarItem item)
  {
    if (ReadableItems.Contains(item))
    {
      return;
    }

    Lock.EnterWriteLock();

    try
    {
      // Example with MaxVisible 3: with items A, B and C, adding D hides A but keeps it listed
      // while it fades, giving four items. Adding E then finds four, so A is disposed and removed
      // at once, B is hidden and E is appended, leaving B, C, D and E.
      if (Items.Count == Options.MaxVisible)
      {
        Items[0].Hide();
      }
      else if (Items.Count == Options.MaxVisible + 1)
      {
        Items[0].Removed -= OnRemove;
        Items[0].Dispose();
        Items.RemoveAt(0);
        Items[0].Hide();
      }

      item.Removed += OnRemove;
      Items.Add(item);
    }
    finally
    {
      Lock.ExitWriteLock();
    }

    ActionBarUpdated?.Invoke();
  }

  private void OnRemove(FloatingBarItem item)
  {
    Lock.EnterWriteLock();

    try
    {
      item.Removed -= OnRemove;
      item.Dispose();
      // IndexOf returns -1 if the item is no longer listed. In that case only the unsubscribe and
      // the dispose take effect.
      int i = Items.IndexOf((ActionBarItem)item);
      if (i != -1)
      {
        Items.RemoveAt(i);
      }
    }
    finally
    {
      Lock.ExitWriteLock();
    }

    ActionBarUpdated?.Invoke();
  }

  public void Dispose()
  {
    foreach (ActionBarItem item in Items)
    {
      item.Removed -= OnRemove;
      item.Dispose();
    }

    Items.Clear();
  }
}
