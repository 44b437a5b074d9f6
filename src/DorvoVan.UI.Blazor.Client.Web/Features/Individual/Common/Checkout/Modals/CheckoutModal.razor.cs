/*
 * Full-screen modal whose body is a CheckoutLayout built from the report data in Param. It hands
 * the layout a CloseModal action that calls the base Close(), and OnClose records true as the
 * modal's bool result. ModalOptions supplies fullscreen mode and the shared Padding classes.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Modal = DorvoVan.UI.Blazor.Components.Common.Modal.Modal;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Modals;

public class CheckoutModal : ModalParametersBase<CheckoutParameters, bool>
{
    [Inject] 
    public required IDispatcher Dispatcher { get; set; }

    public const string Padding = "px-4 md:px-6 lg:px-8";
    
    [Parameter]
    public override required CheckoutParameters Param { get; set; }
    
    /// <summary>
    /// Each read builds a new options instance.
    /// </summary>
    public static ModalOptions ModalOptions => new()
    {
        Fullscreen = true,
        Padding = Padding
    };
    
    public override void OnClose()
    {
        SetResult(true);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "BodyClass", "flex-col");
        builder.AddComponentParameter(2, "Class", "overflow-x-hidden");
        builder.AddAttribute(3, "Body", (RenderFragment)(bodyBuilder =>
        {
            bodyBuilder.OpenComponent<CheckoutLayout>(4);
            bodyBuilder.AddComponentParameter(5, "ReportData", Param.ReportData);
            // Lets the layout close the modal without holding a reference to it.
            bodyBuilder.AddComponentParameter(6, "CloseModal", new Action(() => Close()));
            bodyBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
