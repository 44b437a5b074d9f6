/*
 * Renders the Text parameter as a styled div heading; with Text unset, the div is empty because
 * the property defaults to an empty string.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using Microsoft.AspNetCore.Components;

public class FilterHeader : ComponentBase
{
    [Parameter]
    public string Text { get; set; } = string.Empty;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mb-2.5 text-lg font-semibold");
        builder.AddContent(2, this.Text);
        builder.CloseElement();
    }
}
