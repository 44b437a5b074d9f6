/*
 * Renders one labeled checkbox inside an EditForm whose class combines flex centering with the
 * caller's Class. The checkbox is fully controlled: Value comes from the parent and each toggle is
 * forwarded through ValueChanged without being stored here, so the parent must pass the new value
 * back.
 */
using System;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using BlazorComponent = Microsoft.AspNetCore.Components.ComponentBase;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details.Filters;

public class GroupByFilter : BlazorComponent
{
    [Parameter]
    public string Label { get; set; } = default!;

    [Parameter]
    public bool Value { get; set; }

    [Parameter]
    public EventCallback<bool> ValueChanged { get; set; }

    [Parameter]
    public string Class { get; set; } = default!;

    private string WrapperClass => $"flex items-center {Class}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, nameof(EditForm.Model), _formModel);
        // EditForm has no class parameter of its own, so this value is captured as an extra
        // attribute and applied to the rendered form element.
        builder.AddComponentParameter(2, "class", WrapperClass);
        builder.AddAttribute(3, nameof(EditForm.ChildContent), (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenComponent<Checkbox>(4);
            formBuilder.AddComponentParameter(5, "Value", Value);
            formBuilder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<bool>(this, ValueChanged));
            // The Checkbox receives an expression pointing at Value, which form inputs use to
            // identify the field they edit.
            formBuilder.AddComponentParameter(7, "ValueExpression", (Expression<Func<bool>>)(() => Value));
            formBuilder.AddComponentParameter(8, "Label", Label);
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Empty model that only satisfies EditForm; the checkbox state travels through parameters.
    /// </summary>
    private FormModel _formModel { get; set; } = new FormModel();

    public record FormModel;
}
