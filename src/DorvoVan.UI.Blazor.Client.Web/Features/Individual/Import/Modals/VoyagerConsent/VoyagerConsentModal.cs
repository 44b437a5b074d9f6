/*
 * Shows the Voyager terms and conditions in a dialog and reports whether they were accepted. The
 * embedded VoyagerConsentForm sets the result to true through OnTermsAccepted, and closing the
 * dialog sets it to false. DefaultOptions hides the close button and makes the dialog fly in from
 * the bottom.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Fluxor;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.Voyager;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.VoyagerConsent;

public class VoyagerConsentModal : ModalParametersBase<VoyagerConsentModal.Parameters, bool>
{
    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-full sm:w-4/5 md:w-3/5",
        HideCloseButton = true,
        TransitionInMode = TransitionMode.FlyBottom,
    };

    [Parameter]
    public override required Parameters Param { get; set; }

    /// <summary>
    /// Closing without accepting in the form counts as declining.
    /// </summary>
    public override void OnClose()
    {
        SetResult(false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Modal>(0);
        __builder.AddComponentParameter(1, "HeaderText", "Voyager Terms and Conditions");
        __builder.AddAttribute(2, "Body", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<VoyagerConsentForm>(3);
            __builder2.AddComponentParameter(4, "Class", "w-full");
            // Passed as a plain Action rather than an EventCallback, so acceptance sets the result
            // straight from the form's call.
            __builder2.AddComponentParameter(5, "OnTermsAccepted", (Action)(() => SetResult(true)));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Has no members; the dialog takes no input.
    /// </summary>
    public record Parameters();

}
