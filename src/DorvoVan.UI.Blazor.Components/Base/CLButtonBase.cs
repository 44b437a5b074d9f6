/*
 * Base class for button components that holds the shared button parameters and routes mouse input
 * to OnClick. A derived button can wire both OnClickHandler and OnMouseDownHandler to its element,
 * and each one forwards only when ClickEventType names its own event, so each press reaches
 * OnClick once. HandleButtonAction then drops the event while Disabled is set.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace DorvoVan.UI.Blazor.Components.Base;

public abstract class CLButtonBase : CLComponentBase, IDisplayType, ISize, IClickable, IDisabled
{
    [Parameter]
    public DisplayType? DisplayType { get; set; } = UI.Common.Enums.DisplayType.Primary;

    [Parameter]
    public Enums.Size? Size { get; set; } = Enums.Size.Medium;

    [Parameter]
    public ButtonType ButtonType { get; set; }

    [Parameter]
    public string? Link { get; set; }

    [Parameter]
    public Target Target { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool Active { get; set; }

    [Parameter]
    public bool DisableBackground { get; set; }

    /// <summary>
    /// Starts as an empty dictionary, so derived markup can read it without a null check unless a
    /// caller passes null.
    /// </summary>
    [Parameter]
    public IDictionary<string, object> Attributes { get; set; } = new Dictionary<string, object>();

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnHover { get; set; }

    [Parameter]
    public virtual bool StopPropagation { get; set; }

    [Parameter]
    public ClickEventType ClickEventType { get; set; }

    [Parameter]
    public string? Form { get; set; }

    protected async Task OnClickHandler(MouseEventArgs ev)
    {
        if (ClickEventType == ClickEventType.Click)
            await HandleButtonAction(ev);
    }

    protected async Task OnMouseDownHandler(MouseEventArgs e)
    {
        if (ClickEventType == ClickEventType.MouseDown)
            await HandleButtonAction(e);
    }

    /// <summary>
    /// Both handlers funnel through here so the Disabled check lives in one place.
    /// </summary>
    private async Task HandleButtonAction(MouseEventArgs e)
    {
        if (Disabled)
            return;

        await OnClick.InvokeAsync(e);
    }
}
