/*
 * Wraps an action so that, when calls arrive in quick succession, only the last one runs, once its
 * interval passes without a newer call, and then OnDebounceIntervalElapsed is raised.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Helpers;

public class Debounce
{
  public EventCallback? OnDebounceIntervalElapsed { get; set; }
  
  public Action<T> MakeDebouncedAction<T>(Action<T> action, TimeSpan interval)
  {
    return arg =>
    {
      int current = Interlocked.Increment(ref _debounceTriggerCount);
      Task.Delay(interval).ContinueWith(task =>
      {
        if (current == _debounceTriggerCount)
        {
          action(arg);
          OnDebounceIntervalElapsed?.InvokeAsync();
          // Resets the counter only if no newer call arrived in the meantime.
          Interlocked.CompareExchange(ref _debounceTriggerCount, 0, current);
        }
      });
    };
  }

  private int _debounceTriggerCount;
}
