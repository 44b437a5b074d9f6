using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;

namespace DorvoVan.UI.Blazor.Components.Services.Snackbar;

/// <summary>
/// Keeps at most MaxVisible notifications showing, plus one more that is still fading out, and
/// raises SnackbarUpdated after every change so the view re-renders.
/// </summary>
public class SnackbarService : ISnackbarService
{
  public SnackbarService(IOptions<SnackbarOptions> options)
  {
    // Recursion is allowed, so re-entering the lock on the same thread does not throw
    // LockRecursionException.
    Lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
    Options = options.Value;
    Items = new List<SnackbarItem>();
  }

  private ReaderWriterLockSlim Lock { get; }
  private SnackbarOptions Options { get; }
  private List<SnackbarItem> Items { get; }

  /// <summary>
  /// A copy is returned, so the caller can enumerate while timers add or remove items.
  /// </summary>
  public IEnumerable<SnackbarItem> ReadableItems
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

  public event Action? SnackbarUpdated;

  public void Add(RenderFragment content, DisplayType displayType, bool iconAtStart = true, bool fixedWidth = false, bool autoRemove = true)
  {
    AddItem(CreateItem(content, null, displayType, iconAtStart, fixedWidth, autoRemove));
  }

  public void Add(string message, DisplayType displayType, bool iconAtStart = true, bool fixedWidth = false, bool autoRemove = true)
  {
    AddItem(CreateItem(null, message, displayType, iconAtStart, fixedWidth, autoRemove));
  }

  private SnackbarItem CreateItem(RenderFragment? content, string? message, DisplayType displayType, bool iconAtStart, bool fixedWidth, bool autoRemove)
  {
    IconType? icon = GetIcon(displayType);

    return new SnackbarItem
    {
      Content = content,
      Message = message,
      DisplayType = displayType,
      PrefixIcon = iconAtStart ? icon : null,
      SuffixIcon = iconAtStart ? null : icon,
      FixedWidth = fixedWidth,
      AutoRemove = autoRemove,
      VisibleDuration = Options.VisibleDuration,
      ShowTransitionDuration = Options.ShowTransitionDuration,
      HideTransitionDuration = Options.HideTransitionDuration
    };
  }

  private static IconType? GetIcon(DisplayType displayType) => displayType switch
  {
    DisplayType.Success or DisplayType.Positive => IconType.CheckCircle,
    DisplayType.Error or DisplayType.Danger or DisplayType.Negative => IconType.ExclamationCircle,
    DisplayType.Warning => IconType.ExclamationTriangle,
    DisplayType.Info or DisplayType.Primary => IconType.InformationCircle,
    _ => null
  };

  private void AddItem(SnackbarItem item)
  {
    Lock.EnterWriteLock();

    try
    {
      // With MaxVisible 3 and three items, the oldest starts hiding. With four, the oldest one,
      // already hiding, is dropped at once, and the next oldest starts hiding.
      if (Items.Count == Options.MaxVisible)
      {
        Items[0].Hide();
      }
      else if (Items.Count == Options.MaxVisible + 1)
      {
        // Unsubscribing first keeps the dropped item's Removed from reaching OnRemove once it is
        // already out of the list.
        Items[0].Removed -= OnRemove;
        Items[0].Dispose();
        Items.RemoveAt(0);
        // After RemoveAt, index 0 is the former second-oldest item.
        Items[0].Hide();
      }

      item.Removed += OnRemove;
      Items.Add(item);
    }
    finally
    {
      Lock.ExitWriteLock();
    }

    // Raised after the lock is released, so handlers run without holding the write lock.
    SnackbarUpdated?.Invoke();
  }

  private void OnRemove(FloatingBarItem item)
  {
    Lock.EnterWriteLock();

    try
    {
      item.Removed -= OnRemove;
      item.Dispose();
      // Only SnackbarItems are subscribed in AddItem, so the cast holds.
      Items.Remove((SnackbarItem)item);
    }
    finally
    {
      Lock.ExitWriteLock();
    }

    SnackbarUpdated?.Invoke();
  }

  public void Dispose()
  {
    // Each item is unsubscribed before it is disposed, so no Removed callback runs against the
    // list while it is being cleared.
    foreach (SnackbarItem item in Items)
    {
      item.Removed -= OnRemove;
      item.Dispose();
    }

    Items.Clear();
  }
}
