/*
 * Moves a floating item through timed stages (Waiting, Showing, Visible, Hiding, then removal) by
 * chaining one-shot timers. Each timer's Elapsed handler disposes that timer, advances Stage and
 * starts a new timer with the next stage's duration. Updated is raised on each stage change, and
 * Removed is raised after Hiding so the owner can drop and dispose the item. A Permanent stage
 * ends the chain until Hide is called.
 */
using System;
using System.Timers;
using DorvoVan.UI.Blazor.Components.Enums;
using Timer = System.Timers.Timer;

namespace DorvoVan.UI.Blazor.Components.Models;

public class FloatingBarItem : IDisposable
{
  public FloatingItemStage? Stage { get; internal set; } = FloatingItemStage.Waiting;
  public bool FixedWidth { get; init; } = true;
  /// <summary>
  /// Duration in ms
  /// </summary>
  public int ShowTransitionDuration { get; init; }
  /// <summary>
  /// Duration in ms
  /// </summary>
  public int VisibleDuration { get; init; }
  /// <summary>
  /// Duration in ms
  /// </summary>
  public int HideTransitionDuration { get; init; }
  public bool DisableTransitions { get; init; } = false;
  protected Timer Timer { get; set; }
  
  public event Action<FloatingBarItem>? Removed;
  public event Action? Updated;

  public FloatingBarItem()
  {
    Timer = new Timer(50);
    Timer.AutoReset = false;
    Timer.Elapsed += GoToNextStage;
    Timer.Start();
  }
  
  public void Hide()
  {
    // Hide sets the stage to Visible and starts a 20 ms timer that advances to Hiding, so removal
    // then follows the normal Hiding path. A second call while the item is already Hiding is
    // ignored.
    if (Stage == FloatingItemStage.Hiding)
    {
      return;
    }
    
    Timer.Stop();
    Timer.Dispose();

    Stage = FloatingItemStage.Visible;
    Timer = new Timer(20);
    Timer.AutoReset = false;
    Timer.Elapsed += GoToNextStage;
    Timer.Start();
    
    Updated?.Invoke();
  }

  protected virtual void OnRemoved(FloatingBarItem item)
  {
    Removed?.Invoke(item);
  }

  protected virtual void OnUpdated()
  {
    Updated?.Invoke();
  }

  protected virtual void GoToNextStage(object? source, ElapsedEventArgs e)
  {
    Timer.Stop();
    Timer.Dispose();
    
    switch (Stage)
    {
      case FloatingItemStage.Waiting:
        Stage = FloatingItemStage.Showing;
        Timer = new Timer(ShowTransitionDuration);
        break;
      case FloatingItemStage.Showing:
        Stage = FloatingItemStage.Visible;
        Timer = new Timer(VisibleDuration);
        break;
      case FloatingItemStage.Visible:
        Stage = FloatingItemStage.Hiding;
        Timer = new Timer(HideTransitionDuration);
        break;
      // No new timer is started here, so the chain of stage changes ends.
      case FloatingItemStage.Hiding:
        Removed?.Invoke(this);
        return;
      case FloatingItemStage.Permanent:
      default:
        return;
    }
    
    Timer.AutoReset = false;
    Timer.Elapsed += GoToNextStage;
    Timer.Start();
    Updated?.Invoke();
  }

  public void Dispose()
  {
    Timer.Stop();
    Timer.Dispose();
  }
}
