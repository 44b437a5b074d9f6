/*
 * Renders one breakdown line as a flex row holding an optional label and an optional value, each
 * shown only when its text is non-empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionBreakdown;

public class BreakdownRecord : ComponentBase
{
    #region Parameters
    [Parameter]
    public string? Label { get; set; } = null!;

    [Parameter]
    public string? Value { get; set; } = null!;

    [Parameter]
    public string? WrapperClass { get; set; }

    [Parameter]
    public string? LabelClass { get; set; }

    [Parameter]
    public string? ValueClass { get; set; }
    #endregion

    #region Computed
    /// <summary>
    /// Caller classes come first and the fixed row styling is appended, so a null WrapperClass just
    /// leaves a leading space.
    /// </summary>
    private string WrapperClasses => $"{WrapperClass} truncate flex space-x-1 text-gray-800 text-base font-medium";

    private string LabelClasses => $"{LabelClass} truncate";
    #endregion

    /// <summary>
    /// The outer div is always emitted, so a record with neither label nor value still renders an
    /// empty row; the sequence numbers must stay fixed per position so Blazor's diffing can match
    /// elements between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClasses);
        if (!string.IsNullOrEmpty(Label))
        {
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", LabelClasses);
            __builder.AddContent(4, Label);
            __builder.CloseElement();
        }
        if (!string.IsNullOrEmpty(Value))
        {
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", ValueClass);
            __builder.AddContent(7, Value);
            __builder.CloseElement();
        }
        __builder.CloseElement();
    }
}
