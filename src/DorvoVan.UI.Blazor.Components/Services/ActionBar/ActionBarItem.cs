/*
 * Moves an action-bar entry through timed display stages. Each elapsed timer stops and disposes
 * itself, then advances Stage. Waiting and Visible start a fresh timer for the show or hide
 * transition, wired back to this handler. Showing settles at Permanent, where later ticks do
 * nothing, and Hiding ends by raising OnRemoved. OnUpdated signals each stage change that should
 * be re-rendered.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Models;

using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.ActionBar;

public class ActionBarItem : FloatingBarItem
{
    public Guid Id { get; init; } = Guid.NewGuid();

    public RenderFragment? Content { get; init; }

    public object? ComponentReference { get; set; }

    protected override void GoToNextStage(object? source, System.Timers.ElapsedEventArgs e)
    {
        Timer.Stop();
        Timer.Dispose();

        switch (Stage)
        {
            case FloatingItemStage.Permanent:
                return;

            case FloatingItemStage.Waiting:
                Stage = FloatingItemStage.Showing;
                Timer = new System.Timers.Timer(ShowTransitionDuration);
                break;

            case FloatingItemStage.Showing:
                Stage = FloatingItemStage.Permanent;
                OnUpdated();

                return;

            case FloatingItemStage.Visible:
                Stage = FloatingItemStage.Hiding;
                Timer = new System.Timers.Timer(HideTransitionDuration);
                break;

            case FloatingItemStage.Hiding:
                OnRemoved(this);

                return;

            default:
                return;
        }

        Timer.Elapsed += GoToNextStage!;

        Timer.Start();

        OnUpdated();
    }
}
