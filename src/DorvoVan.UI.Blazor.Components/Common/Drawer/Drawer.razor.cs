/*
 * Renders a slide-in side panel with a header, a close icon and a focus-trapped body, plus an
 * overlay that closes it when clicked. Setting Open starts a timed task that flips animation flags
 * after 500 ms, matching the duration-500 transition. The computed class properties read those
 * flags and _open to choose translation, width and visibility. Clicks on the icon or overlay
 * assign Open = false, so they take the same path as a parent changing the parameter, including
 * OpenChanged. The body's scroll container is cascaded to Body content as DrawerScrollBox.
 */
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using IconType = DorvoVan.UI.Common.Enums.IconType;

namespace DorvoVan.UI.Blazor.Components.Common.Drawer;

public class Drawer : CLComponentBase
{
    private bool _open;
    /// <summary>
    /// Starts true so a drawer that begins closed renders collapsed as w-0 invisible; it is cleared
    /// whenever an open or close animation starts.
    /// </summary>
    private bool _closeAnimationCompleted = true;
    private bool _openAnimationCompleted;
    private ElementReference drawerScrollBox;
    private bool OverlayVisible => _open && !DisableOverlay;
    /// <summary>
    /// With the default ZIndex of 20, the overlay uses Attributes.ZIndex[10] and the drawer uses
    /// Attributes.ZIndex[20], which keeps the overlay below the drawer. A null ZIndex fails both
    /// lifted comparisons and yields no z-index class.
    /// </summary>
    private string? OverlayZIndex => OverlayVisible && ZIndex > 0 ? Attributes.ZIndex[ZIndex.Value - 10] : null;
    private string? DrawerZIndex => ZIndex >= 0 ? Attributes.ZIndex[ZIndex.Value] : null;

    [Parameter]
    public Placement Placement { get; set; } = Placement.Right;

    [Parameter]
    public string Width { get; set; } = "w-96";

    [Parameter]
    public int? ZIndex { get; set; } = 20;

    [Parameter]
    public bool Open
    {
        get => _open;
        set
        {
            // Ignoring an unchanged value keeps parent re-renders from restarting the animation or
            // re-raising OpenChanged.
            if (_open == value)
            {
                return;
            }

            _open = value;

            if (_open is true)
            {
                // The animation tasks start without being awaited, so the setter returns before
                // they finish.
                _ = InvokeAsync(OpenDrawer);
            }
            else
            {
                _ = InvokeAsync(CloseDrawer);
            }

            _ = OpenChanged.InvokeAsync(_open);
        }
    }

    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    [Parameter]
    public RenderFragment? Header { get; set; }

    [Parameter]
    public RenderFragment? Body { get; set; }

    [Parameter]
    public bool DisableOverlay { get; set; }

    [Parameter]
    public bool Inline { get; set; }

    [Parameter]
    public string? BodyClass { get; set; }

    [Parameter]
    public string? HeaderWrapperClass { get; set; }

    [Parameter]
    public bool RemoveTransform { get; set; }


    private async Task OpenDrawer()
    {
        // Clearing both flags keeps the full width and the transform classes on while the slide-in
        // runs; once it is done, RemoveTransform may drop the transform.
        _openAnimationCompleted = false;
        _closeAnimationCompleted = false;
        await Task.Delay(500);

        _openAnimationCompleted = true;
        await InvokeAsync(StateHasChanged);
    }

    private async Task CloseDrawer()
    {
        _closeAnimationCompleted = false;
        await Task.Delay(500);

        // If the drawer was reopened during the delay, _open is true again and the flag stays
        // false, so an open drawer is not collapsed.
        _closeAnimationCompleted = !_open;
        await InvokeAsync(StateHasChanged);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "aside");
        builder.AddAttribute(1, "class", WrapperClasses);

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "overflow-y-auto flex flex-col flex-grow min-h-0");
        // drawerScrollBox is filled only after a render completes, so the first render cascades a
        // default ElementReference.
        builder.AddElementReferenceCapture(4, value => drawerScrollBox = value);

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", HeaderWrapperClasses);

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", HeaderClasses);
        builder.AddContent(9, Header);
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", HeaderIconClasses);
        // Assigning the property rather than the field runs the close animation and raises
        // OpenChanged.
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Open = false; }));
        builder.OpenComponent<Icon.Icon>(14);
        builder.AddAttribute(15, "Type", IconType.Close);
        builder.AddAttribute(16, "Size", (Size?)Size.Large);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", BodyClasses);
        builder.OpenComponent<FocusTrap.FocusTrap>(20);
        builder.AddAttribute(21, "DefaultFocus", (DefaultFocus?)DefaultFocus.FirstChild);
        builder.AddAttribute(22, "Class", "flex flex-col flex-grow min-h-0");
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(trapBuilder =>
        {
            trapBuilder.OpenComponent<CascadingValue<ElementReference>>(24);
            trapBuilder.AddAttribute(25, "Name", "DrawerScrollBox");
            trapBuilder.AddAttribute(26, "Value", drawerScrollBox);
            trapBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.AddContent(28, Body);
            }));
            trapBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<Overlays.Overlay>(30);
        builder.AddAttribute(31, "Visible", OverlayVisible);
        builder.AddAttribute(32, "Absolute", Inline);
        builder.AddAttribute(33, "ZIndex", OverlayZIndex);
        builder.AddAttribute(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Open = false; }));
        builder.CloseComponent();
    }

    #region ClassBuilding

    private const string WrapperCommonClass = "flex flex-col top-0 bg-white h-full shadow-xl duration-500";
    private string WrapperClasses => $"{Class} {TransformClass} {WrapperCommonClass} {PlacementClass} {PositionClass} {DrawerZIndex} {HiddenClass}";
    /// <summary>
    /// With RemoveTransform set, the transform classes disappear only after the open animation
    /// completes. They return as soon as _open turns false, so closing still slides.
    /// </summary>
    private string? TransformClass => RemoveTransform is true && _openAnimationCompleted is true && _open is true ? null : $"{OpenClass} transform transition-translate";

    private string OpenClass => _open is true ? "translate-x-0" : Placement switch
    {
        Placement.Left => "-translate-x-full",
        Placement.Right => "translate-x-full",
        _ => "translate-x-full"
    };

    /// <summary>
    /// Placements other than Left and Right throw during rendering, even though OpenClass would
    /// fall back to translate-x-full.
    /// </summary>
    private string PlacementClass => Placement switch
    {
        Placement.Left => "left-0",
        Placement.Right => "right-0",
        _ => throw new NotImplementedException($"Unsupported placement: '{Placement}'.")
    };

    private string PositionClass => Inline is true ? "absolute" : "fixed";
    /// <summary>
    /// The width applies while opening, open or closing; once the close animation has finished, the
    /// aside shrinks to w-0 and is hidden.
    /// </summary>
    private string HiddenClass => _closeAnimationCompleted is false ? Width : "w-0 invisible";

    private const string HeaderClasses = "relative w-full max-w-3xl";
    private const string HeaderIconClasses = "flex relative inline-block cursor-pointer text-gray-600 hover:text-gray-950 transition-color duration-200";
    private string HeaderWrapperClasses => $"flex items-center px-8 pb-6 pt-8 {HeaderWrapperClass}";
    /// <summary>
    /// BodyClass replaces the default padding rather than adding to it.
    /// </summary>
    private string BodyClasses => BodyClass ?? "px-5 pb-6";

    #endregion

}
