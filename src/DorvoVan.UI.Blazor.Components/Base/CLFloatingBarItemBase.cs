/*
 * Base class for items shown in a floating bar. On init it subscribes to the bound
 * FloatingBarItem's Updated event and re-renders on each raise, and it unsubscribes in Dispose.
 * Derived components combine CommonClasses, BaseClasses and WidthClasses. BaseClasses turns the
 * item's Stage into an opacity and duration class, unless the item disables transitions.
 */
using DorvoVan.UI.Blazor.Components.Models;
using Microsoft.AspNetCore.Components;
using System;

namespace DorvoVan.UI.Blazor.Components.Base;

public abstract class CLFloatingBarItemBase : CLComponentBase, IDisposable
{
    protected const string CommonClasses = "flex items-center shadow-lg rounded-md py-3 px-4 bg-white border text-base text-gray-950 font-medium pointer-events-auto";

    [Parameter]
    public FloatingBarItem Item { get; set; } = default!;

    [Parameter]
    public bool FixedWidth { get; set; } = true;

    protected override void OnInitialized()
    {
        base.OnInitialized();

        if (Item is not null)
        {
            Item.Updated += OnUpdated;
        }
    }

    private void OnUpdated()
    {
        StateHasChanged();
    }

    /// <summary>
    /// Waiting and Hiding give opacity-0, and the other stages give opacity-100. Entering stages
    /// use the show duration, and later stages use the hide duration.
    /// </summary>
    protected string? TransitionStageClasses => Item?.Stage switch
    {
        Enums.FloatingItemStage.Waiting => $"{ShowDurationClass} opacity-0",
        Enums.FloatingItemStage.Showing => $"{ShowDurationClass} opacity-100",
        Enums.FloatingItemStage.Visible => $"{HideDurationClass} opacity-100",
        Enums.FloatingItemStage.Permanent => $"{HideDurationClass} opacity-100",
        Enums.FloatingItemStage.Hiding => $"{HideDurationClass} opacity-0",
        _ => null
    };

    /// <summary>
    /// Both arms yield duration-500, so every duration value, including null, produces the same
    /// class.
    /// </summary>
    private string? ShowDurationClass => Item?.ShowTransitionDuration switch
    {
        500 => "duration-500",
        _ => "duration-500"
    };

    private string? HideDurationClass => Item?.HideTransitionDuration switch
    {
        500 => "duration-500",
        _ => "duration-500"
    };

    /// <summary>
    /// A DisableTransitions of null or false keeps transitions. A null Item yields "transition "
    /// with no stage class.
    /// </summary>
    private string? TransitionClasses => Item?.DisableTransitions is not true
        ? $"transition {TransitionStageClasses}"
        : "";

    protected string BaseClasses => TransitionClasses ?? "";

    protected string WidthClasses => FixedWidth is false
        ? $"max-w-xs sm:max-w-2xl lg:max-w-3xl"
        : "w-64";

    /// <summary>
    /// Detaching the handler keeps the item's event from holding a reference to this disposed
    /// component.
    /// </summary>
    public void Dispose()
    {
        if (Item is not null)
        {
            Item.Updated -= OnUpdated;
        }
    }
}
