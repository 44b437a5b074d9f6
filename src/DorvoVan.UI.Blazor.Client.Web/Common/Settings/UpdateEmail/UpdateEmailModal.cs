/*
 * Modal that hosts the email change form and hands back a single flag. The current email and
 * PayPal flag from Param go into UpdateEmailModalForm, whose success and cancel callbacks set the
 * result. Closing the modal any other way gives the same result as cancelling.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;

public class UpdateEmailModal : ModalParametersBase<UpdateEmailParameters, UpdateEmailResult>
{
    [Parameter]
    public override UpdateEmailParameters Param { get; set; } 

    /// <summary>
    /// Passes true, the same value Cancel passes, so a plain close cannot be told apart from a
    /// cancel.
    /// </summary>
    public override void OnClose()
    {
        SetResult(UpdateEmailResult.ToResult(true));
    }
    
    private void Cancel()
    {
        SetResult(UpdateEmailResult.ToResult(true));
    }

    /// <summary>
    /// The only path that passes false, reached through the form's OnSuccess callback.
    /// </summary>
    private void CloseOnSuccess()
    {
        SetResult(UpdateEmailResult.ToResult(false));
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Modal>(0);
        __builder.AddAttribute(1, "Header", (RenderFragment)(__builder2 =>
        {
            __builder2.AddMarkupContent(2, "<h1>Change Email</h1>");
        }));
        __builder.AddAttribute(3, "Body", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<UpdateEmailModalForm>(4);
            __builder2.AddComponentParameter(5, "Email", Param.Email);
            __builder2.AddComponentParameter(6, "IsPaypalEmail", Param.IsPaypalEmail);
            __builder2.AddComponentParameter(7, "OnSuccess", EventCallback.Factory.Create(this, CloseOnSuccess));
            __builder2.AddComponentParameter(8, "OnCancel", EventCallback.Factory.Create(this, Cancel));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
