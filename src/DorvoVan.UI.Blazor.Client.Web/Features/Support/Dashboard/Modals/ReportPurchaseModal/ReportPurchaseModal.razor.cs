/*
 * Shows a modal with Param.Title as the heading and Param.Description above a ReportPurchaseForm,
 * then turns the form's outcome into a ReportPurchaseResult through SetResult. Closing the modal
 * and pressing Cancel both produce a canceled result. Confirm produces a result that carries the
 * tax year exactly as it was typed.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.ReportPurchaseModal;

public class ReportPurchaseModal : ModalParametersBase<UserManagementParams, ReportPurchaseResult>
{
    [Parameter]
    public override UserManagementParams Param { get; set; } = default!;

    /// <summary>
    /// A close from outside the form is treated the same as the Cancel button.
    /// </summary>
    public override void OnClose() => this.SetResult(new ReportPurchaseResult(canceled: true));

    private void Cancel() => this.SetResult(new ReportPurchaseResult(canceled: true));
    /// <summary>
    /// The null-forgiving operator relies on the form disabling Confirm while TaxYear is empty; the
    /// year is passed on as unparsed text.
    /// </summary>
    private void Confirm(ReportPurchaseForm.FormModel model) => this.SetResult(new ReportPurchaseResult(model.TaxYear!));

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Modal>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)(header =>
        {
            header.OpenElement(2, "h1");
            header.AddContent(3, Param.Title);
            header.CloseElement();
        }));
        builder.AddAttribute(4, "Body", (RenderFragment)(body =>
        {
            body.OpenElement(5, "div");
            body.AddAttribute(6, "class", "flex flex-col");

            body.OpenElement(7, "div");
            body.AddAttribute(8, "class", "text-base font-normal text-gray-700");
            body.AddContent(9, Param.Description);
            body.CloseElement();

            body.OpenComponent<ReportPurchaseForm>(10);
            // Both callbacks use this modal as receiver, so the modal re-renders after the form
            // reports its outcome.
            body.AddComponentParameter(11, "OnCancel", EventCallback.Factory.Create(this, Cancel));
            body.AddComponentParameter(12, "OnSubmit", EventCallback.Factory.Create<ReportPurchaseForm.FormModel>(this, Confirm));
            body.CloseComponent();

            body.CloseElement();
        }));
        builder.CloseComponent();
    }
}
