/*
 * Base for overlays with two-way bindable visibility, click and hover callbacks, a z-index class,
 * and a choice of absolute or fixed positioning.
 */
using DorvoVan.UI.Blazor.Components.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace DorvoVan.UI.Blazor.Components.Base;

public class CLOverlayBase : CLComponentBase
{
    protected bool _visible;

    [Parameter]
    public virtual bool Visible
    {
        get => _visible;
        set
        {
            // Returning early on an unchanged value means VisibleChanged fires only on a real
            // change, for example false to true, and not when the same value is set again.
            if (_visible == value)
            {
                return;
            }

            _visible = value;
            VisibleChanged.InvokeAsync(_visible);
        }
    }

    [Parameter]
    public EventCallback<bool> VisibleChanged { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnHover { get; set; }

    [Parameter]
    public string ZIndex { get; set; } = "z-10";

    [Parameter]
    public bool Absolute { get; set; } = true;

    protected string PositionClass
    {
        get => Absolute ? "absolute" : "fixed";
    }
}
