/*
 * Renders a dialog for the modal that the injected modal service currently holds. Size, animation,
 * header and close-button settings come from that modal's ModalOptions, or from defaults when
 * there is none. The dialog sits in a full-screen container inside a FocusTrap, next to an
 * Overlay. The container, overlay, dialog and close button each get a stacked z-index class based
 * on how many modals the service holds. Clicking the close button asks the service to close, and
 * so does clicking the overlay when auto close is allowed. When the service raises OnModalDequeue,
 * the component switches to its close animation and hides the overlay, and Dispose removes that
 * subscription.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.FocusTrap;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Overlays;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;

namespace DorvoVan.UI.Blazor.Components.Common.Modal;

/// <summary>
/// Modal UI component built using Blazor.
/// </summary>
public class Modal : CLComponentBase, IModalInstance, IDisposable
{
    /// <summary>
    /// Offset added to the modal count before the layer formulas run, so the first modal starts at
    /// layer 5 rather than 1.
    /// </summary>
    private const int InitialZIndex = 4;
    /// <summary>
    /// Spacing between layer keys; each layer below is one multiple of ten above the previous one.
    /// </summary>
    private const int ZIndexMultiplier = 10;
    /// <summary>
    /// Set only by HandleModalDequeue. Once true, it hides the overlay, drops any slide-in class
    /// and applies an exit animation class.
    /// </summary>
    private bool _closeAnimation;

    #region Injections

    [Inject]
    private IModalService? ModalService { get; set; }

    #endregion

    #region Properties

    /// <summary>
    /// With no service or no current reference, a fresh ModalOptions is built on every access, so
    /// all option checks then read default values.
    /// </summary>
    private ModalOptions Options => ModalReference?.Options ?? new ModalOptions();
    private bool OverlayAutoClose => !Options.DisableAutoClose;
    /// <summary>
    /// A fullscreen modal never shows the overlay, and no overlay is shown while the close
    /// animation plays.
    /// </summary>
    private bool OverlayVisible => !Options.Fullscreen && !_closeAnimation;
    /// <summary>
    /// Null when no service was injected, which makes CalculateZIndex fall back to the last ZIndex
    /// entry.
    /// </summary>
    private int? ModalReferenceCount => ModalService?.ModalReferenceCount;
    private IModalReference? ModalReference => ModalService?.ModalReference;

    /// <summary>
    /// Worked example with one open modal: 1 + InitialZIndex gives 5, so the wrapper key is 50, the
    /// overlay 60, the dialog 70 and the close button 80. With two modals the keys become 60, 70,
    /// 80 and 90.
    /// </summary>
    private string WrapperZIndex =>
        CalculateZIndex(ModalReferenceCount,
            (z) => z * ZIndexMultiplier);

    private string OverlayZIndex =>
        CalculateZIndex(ModalReferenceCount,
            (z) => (z + 1) * ZIndexMultiplier);

    private string ModalZIndex =>
        CalculateZIndex(ModalReferenceCount,
            (z) => (z + 2) * ZIndexMultiplier);

    private string CloseZIndex =>
        CalculateZIndex(ModalReferenceCount,
            (z) => (z + 3) * ZIndexMultiplier);

    #endregion

    #region Parameters

    #region Content Parameters

    /// <summary>
    /// Modal's header text. This will only render if no Header fragment is provided.
    /// </summary>
    [Parameter]
    public string? HeaderText { get; set; }

    /// <summary>
    /// Modal's header render fragment. This will override HeaderText.
    /// </summary>
    [Parameter]
    public RenderFragment? Header { get; set; }

    /// <summary>
    /// Modal's body content.
    /// </summary>
    [Parameter]
    public RenderFragment? Body { get; set; }

    /// <summary>
    /// Modal's footer content.
    /// </summary>
    [Parameter]
    public RenderFragment? Footer { get; set; }

    /// <summary>
    /// Css class for the Header.
    /// </summary>
    [Parameter]
    public string? HeaderClass { get; set; }

    /// <summary>
    /// Css class for the Body.
    /// </summary>
    [Parameter]
    public string? BodyClass { get; set; }

    /// <summary>
    /// Css class for the Footer.
    /// </summary>
    [Parameter]
    public string? FooterClass { get; set; }

    #endregion

    #region Focus Parameters

    /// <summary>
    /// Specifies which element within the Modal should be focused upon creation.
    /// </summary>
    [Parameter]
    public DefaultFocus? DefaultFocus { get; set; } = Enums.DefaultFocus.FirstChild;

    #endregion

    #endregion

    #region Properties

    /// <summary>
    /// Get the modal's unique identifier
    /// </summary>
    public Guid? Id => ModalReference?.Id;

    /// <summary>
    /// Gets the Modal's element reference.
    /// </summary>
    public ElementReference ElementReference { get; private set; }

    #endregion

    #region EventHandlers

    /// <summary>
    /// The overlay also receives AutoClose, but this handler checks the option itself before asking
    /// the service to close.
    /// </summary>
    private void HandleOverlayClick()
    {
        if (!Options.DisableAutoClose)
        {
            HandleModalClose();
        }
    }

    /// <summary>
    /// Only switches to the closing visuals and rerenders. InvokeAsync is used because the service
    /// event may be raised outside the renderer's dispatcher.
    /// </summary>
    private void HandleModalDequeue()
    {
        _closeAnimation = true;
        InvokeAsync(StateHasChanged);
        return;
    }

    /// <summary>
    /// Starts the service close on a separate task and returns without waiting, so the click
    /// handler finishes straight away. The argument true is the flag that ModalProvider's
    /// CloseAllModals calls handleOnClose.
    /// </summary>
    private void HandleModalClose()
    {
        Task.Run(() => ModalService?.Close(true));
    }

    #endregion

    #region Private Helpers

    /// <summary>
    /// The lambda receives modalCount + InitialZIndex, not the raw count. A null count, a count of
    /// zero or less, or a computed key missing from Attributes.ZIndex all yield the value of that
    /// dictionary's last entry.
    /// </summary>
    private static string CalculateZIndex(int? modalCount, Func<int, int> calculateZindex)
    {
        if (!modalCount.HasValue)
        {
            return Attributes.ZIndex.LastOrDefault().Value;
        }
        
        if (modalCount > 0 && Attributes.ZIndex.TryGetValue(calculateZindex(modalCount.Value + InitialZIndex), out var zIndex))
        {
            return zIndex;
        }

        return Attributes.ZIndex.LastOrDefault().Value;
    }

    #endregion

    #region Lifecycle Methods

    /// <summary>
    /// Lifecycle method to perform initialization logic for the component, including subscribing to events.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // The handler is attached to the shared service, so Dispose must detach it. Otherwise the
        // service would keep a reference to this component and call it after disposal.
        if (ModalService is not null)
        {
            ModalService.OnModalDequeue += HandleModalDequeue;
        }
    }

    /// <summary>
    /// Dispose of the Modal component and unsubscribe from events.
    /// </summary>
    public void Dispose()
    {
        if (ModalService is not null)
        {
            ModalService.OnModalDequeue -= HandleModalDequeue;
        }
    }

    #endregion

    #region Styling

    #region Wrapper

    private string WrapperContainerClasses => $"{WrapperZIndex} fixed top-0 left-0 right-0 bottom-0 flex items-center justify-center";
    private string WrapperClasses => $"{Class} {WrapperCommonClass} {ScreenSizeClass} {ModalZIndex} {Options.MinimalWidth} {Options.Padding} {TransformClass} {OpenAnimationClass} {CloseAnimationClass} {OverflowClass}";

    /// <summary>
    /// Fullscreen fills the viewport and ignores the Width and MaxHeight options. The important
    /// 100svh height takes precedence over h-screen where the browser supports it.
    /// </summary>
    private string ScreenSizeClass =>
        Options.Fullscreen
            ? "h-screen !h-[100svh] w-screen"
            : $"{Options.Width} {Options.MaxHeight}";

    /// <summary>
    /// RemoveTransform drops the transform class entirely, leaving the class slot empty.
    /// </summary>
    private string? TransformClass =>
        !Options.RemoveTransform
            ? "transform"
            : null;

    /// <summary>
    /// Slide modes only contribute an opening class while the close animation is not active, so the
    /// slide-in class is never applied together with the exit class.
    /// </summary>
    private string? OpenAnimationClass => Options.TransitionInMode switch
    {
        TransitionMode.FadeInOut => Attributes.FadeInAnimation[Options.AnimationDuration],
        TransitionMode.ScaleInOut => Attributes.ScaleInAnimation[Options.AnimationDuration],
        TransitionMode.SlideLeft when !_closeAnimation => Attributes.SlideLeftInAnimation[Options.AnimationDuration],
        TransitionMode.SlideRight when !_closeAnimation => Attributes.SlideRightInAnimation[Options.AnimationDuration],
        _ => null
    };

    /// <summary>
    /// Applied only during the close animation. Any out mode that is not matched falls back to the
    /// slide-left exit class.
    /// </summary>
    private string? CloseAnimationClass =>
        _closeAnimation
            ? Options.TransitionOutMode switch
            {
                TransitionMode.FadeInOut => Attributes.FadeOutAnimation[Options.AnimationDuration],
                TransitionMode.ScaleInOut => Attributes.ScaleOutAnimation[Options.AnimationDuration],
                TransitionMode.SlideLeft => Attributes.SlideLeftOutAnimation[Options.AnimationDuration],
                TransitionMode.SlideRight => Attributes.SlideRightOutAnimation[Options.AnimationDuration],
                _ => Attributes.SlideLeftOutAnimation[Options.AnimationDuration]
            }
            : null;

    #endregion

    #region Header

    private string HeaderClasses => $"{HeaderClass} relative w-full max-w-7xl text-gray-950 text-xl font-semibold";

    /// <summary>
    /// Positioned absolutely in the dialog's top-right corner. It uses the highest of the four
    /// layers so it stays clickable above the dialog content.
    /// </summary>
    private string HeaderIconClasses =>
        $"{CloseZIndex} absolute top-0 right-0 pr-6 pt-6 cursor-pointer text-gray-700 hover:text-gray-950 transition-color duration-200";

    #endregion

    #region Body

    private string BodyClasses => $"{BodyClass} flex";

    #endregion

    #region Footer

    private string FooterClasses =>
        $"{FooterClass} {FooterPaddingClasses} w-full flex flex-row";

    /// <summary>
    /// Top padding is added only when a Footer fragment is given, although the footer div is
    /// rendered either way.
    /// </summary>
    private string? FooterPaddingClasses =>
        Footer is not null ? "pt-2" : null;

    #endregion

    #region Static Classes

    private const string WrapperCommonClass = "fixed flex flex-col bg-white shadow-xl rounded";
    private const string HeaderWrapperClasses = "flex justify-between items-center pb-5";

    #endregion

    #region Overflow

    /// <summary>
    /// By default content scrolls vertically. AllowOverflow lets it spill out of the dialog
    /// instead.
    /// </summary>
    private string OverflowClass => !Options.AllowOverflow ? "overflow-y-auto" : "overflow-y-visible";

    #endregion

    #endregion

    #region OnRender

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        #region FocusTrap

        // FocusTrap wraps the container, dialog and overlay, and receives DefaultFocus to choose
        // which element gets focus first.
        __builder.OpenComponent<FocusTrap.FocusTrap>(0);
        __builder.AddComponentParameter(1, "DefaultFocus", 
            Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(DefaultFocus));
        __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.OpenElement(3, "div");
            __builder2.AddAttribute(4, "class", 
                Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(WrapperContainerClasses));
            __builder2.OpenElement(5, "div");
            __builder2.AddAttribute(6, "role", 
                "dialog");
            __builder2.AddAttribute(7, "class", 
                Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(WrapperClasses));
            // Exposes the dialog element through ElementReference, updated whenever the renderer
            // captures it.
            __builder2.AddElementReferenceCapture(8, 
                (__value) => { 
                    ElementReference = __value; 
                });

            // HideHeader removes the whole header row. Inside it, a Header fragment wins over
            // HeaderText.
            if (!Options.HideHeader)
            {
                __builder2.OpenElement(9, "div");
                __builder2.AddAttribute(10, "class", HeaderWrapperClasses);
                __builder2.OpenElement(11, "div");
                __builder2.AddAttribute(12, "class", 
                    Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(HeaderClasses));
                if (Header is null)
                {
                    __builder2.AddContent(13, HeaderText);
                }
                else
                {
                    __builder2.AddContent(14, Header);
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
            }

            // The close button is independent of HideHeader, so it can show even when the header
            // row is hidden.
            if (!Options.HideCloseButton)
            {
                __builder2.OpenElement(15, "div");
                __builder2.AddAttribute(16, "class", 
                    Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(HeaderIconClasses));
                __builder2.AddAttribute(17, "onclick", 
                    Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, HandleModalClose));
                __builder2.OpenComponent<Icon.Icon>(18);
                __builder2.AddComponentParameter(19, "Type", 
                    Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(IconType.X));
                __builder2.AddComponentParameter(20, "Size", 
                    Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Size?>(Size.Large));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            
            __builder2.OpenElement(21, "div");
            __builder2.AddAttribute(22, "class", 
                Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(BodyClasses));
            __builder2.AddContent(23, Body);
            __builder2.CloseElement(); 

            __builder2.AddMarkupContent(24, "\n\n            \n            ");

            // The footer container is always emitted, even when Footer is null.
            __builder2.OpenElement(25, "div");
            __builder2.AddAttribute(26, "class", 
                Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(FooterClasses));
            __builder2.AddContent(27, Footer);
            __builder2.CloseElement(); 

            __builder2.CloseElement(); 

            __builder2.AddMarkupContent(28, "\n        ");
            // The overlay is a sibling of the dialog inside the container. Its layer is ten below
            // the dialog's, so it covers the page behind the modal but not the modal itself.
            __builder2.OpenComponent<Overlay>(29);
            __builder2.AddComponentParameter(30, "Visible", 
                Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(OverlayVisible));
            __builder2.AddComponentParameter(31, "AutoClose", 
                Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(OverlayAutoClose));
            __builder2.AddComponentParameter(32, "OnClick", 
                Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, HandleOverlayClick));
            __builder2.AddComponentParameter(33, "ZIndex", 
                Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(OverlayZIndex));
            __builder2.CloseComponent();
            __builder2.CloseElement(); 
        }));
        __builder.CloseComponent();

        #endregion
    }

    #endregion
}
