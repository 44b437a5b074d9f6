/*
 * Shows the classification tutorial as a Modal with a fixed "WHAT IS CLASSIFYING?" header and an
 * EducationSteps body. Parameters and Result are empty records that only fill the type arguments
 * of ModalParametersBase. Because OnClose is overridden to do nothing, the modal is closed from
 * the step sequence's OnComplete callback instead.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Classify.Modals.EducationModal;

public record Parameters
{
}

public record Result
{
}

public class EducationModal : ModalParametersBase<Parameters, Result>
{
    [Parameter]
    public override Parameters Param { get; set; } = new();

    public override void OnClose()
    {
        // Swallow all events to manually control close in learn steps.
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddComponentParameter(1, "HeaderClass", "flex justify-center");
        builder.AddAttribute(2, "Header", (RenderFragment)(headerBuilder =>
        {
            headerBuilder.AddMarkupContent(3, "<div class=\"text-sm text-gray-800 font-normal\">WHAT IS CLASSIFYING?</div>");
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)(bodyBuilder =>
        {
            bodyBuilder.OpenComponent<EducationSteps>(5);
            // In this file, Close is reached only through this callback, which EducationSteps
            // raises when its last step's button is clicked.
            bodyBuilder.AddComponentParameter(6, "OnComplete", EventCallback.Factory.Create(this, () => { Close(); }));
            bodyBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
