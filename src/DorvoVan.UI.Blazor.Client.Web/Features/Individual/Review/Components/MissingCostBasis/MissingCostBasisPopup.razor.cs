/*
 * A fixed popup at the bottom left shows a missing cost basis warning with two buttons. Its
 * visibility depends only on the ShowMissingCostBasisPopup parameter. Both buttons dispatch
 * HideMCBTroubleshootPopupAction, so whichever component owns that state can stop showing the
 * popup. The troubleshooting button also navigates to the troubleshooting page. The CSS class
 * strings are split into small properties and combined in WrapperClass.
 */
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.HideMCBTroubleshootPopup;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;

public class MissingCostBasisPopup : ComponentBase
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;

    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    /// <summary>
    /// The parent controls visibility through this parameter. The component never changes it
    /// itself; the parent hides the popup only when it renders the parameter as false.
    /// </summary>
    [Parameter]
    public bool ShowMissingCostBasisPopup { get; set; } = false;

    /// <summary>
    /// Dispatches the same hide action as Dismiss, then navigates in the same handler, so the hide
    /// is requested before leaving the page.
    /// </summary>
    private void GoToTroubleshooting()
    {
        Dispatcher.Dispatch(new HideMCBTroubleshootPopupAction());
        Navigator.NavigateTo("/individual/missing-basis-troubleshooting");
    }

    private void Dismiss()
    {
        Dispatcher.Dispatch(new HideMCBTroubleshootPopupAction());
    }

    /// <summary>
    /// The wrapper always has "hidden" and adds "md:flex" only when the parameter is true. For
    /// example, with the parameter true on a small screen the popup stays hidden. At md width and
    /// up it displays as a flex column. With the parameter false it is hidden at every width.
    /// </summary>
    private string WrapperClass
        => $"{WrapperPositionClass} {ShowAnimationClass} {WrapperStyleClass} self-end flex-col hidden {(ShowMissingCostBasisPopup ? "md:flex" : "")}";

    private string WrapperPositionClass
        => "fixed bottom-8 left-8 z-20";

    private string WrapperStyleClass
        => "bg-neutral-1100 w-64 rounded-md p-4";

    /// <summary>
    /// Looks up the fade-in class for the Normal duration in the statically imported
    /// FadeInAnimation table.
    /// </summary>
    private string ShowAnimationClass
        => FadeInAnimation[AnimationDuration.Normal];

    private string BodyClass
        => "font-medium text-base text-white ml-1.5";

    private string FooterWrapperClass
        => "flex flex-row-reverse mt-3.5";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "flex");
        builder.OpenComponent<Icon>(4);
        builder.AddComponentParameter(5, "Type", IconType.Warning);
        builder.AddComponentParameter(6, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(7, "Class", "text-warning-300 flex-shrink-0 mt-0.5");
        builder.CloseComponent();
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", BodyClass);
        builder.AddContent(10, "Troubleshoot your missing cost basis warnings");
        builder.CloseElement();
        builder.CloseElement();

        // The footer uses flex-row-reverse, so the primary button, rendered first, appears on the
        // right. The Dismiss button's mr-2.5 margin then spaces it from the primary button on its
        // right.
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", FooterWrapperClass);

        builder.OpenComponent<Button>(13);
        builder.AddComponentParameter(14, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToTroubleshooting));
        builder.AddComponentParameter(16, "Size", (Size?)Size.Small);
        builder.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Go To Troubleshooting")));
        builder.CloseComponent();

        builder.OpenComponent<Button>(18);
        builder.AddComponentParameter(19, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(20, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Dismiss));
        builder.AddComponentParameter(21, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(22, "Class", "mr-2.5");
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Dismiss")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
