/*
 * Draws a skeleton loading row with the same pixel height as a real transaction row. The row is a
 * two-column grid. The left column holds three cells: one text bar, then two cells each with a
 * circle and a second shape. The right column holds two cells, each a circle followed by a text
 * bar. AddSkeleton emits each placeholder shape and reserves a block of sequence numbers for it.
 */
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow;

public class TransactionRowPlaceholder : ComponentBase
{
    /// <summary>
    /// The height is cascaded under the name "PlaceholderHeight"; if nothing cascades it, Height
    /// stays 0 and the row has zero height.
    /// </summary>
    [CascadingParameter(Name = "PlaceholderHeight")]
    public int Height { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // The height is written as inline style, so a cascaded 64 gives "height: 64px;".
        builder.AddAttribute(1, "style", $"height: {Height}px;");
        builder.AddAttribute(2, "class", "flex items-center border-b bg-white border-gray-200 px-3 sm:px-8 text-gray-800 space-x-2 grid grid-cols-2");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "grid grid-cols-3");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "flex items-center w-8 sm:w-20");
        // This call uses sequences 7 to 10, which is why the next element starts at 11.
        AddSkeleton(builder, 7, SkeletonType.Text, "h-4");
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "flex items-center w-8 sm:w-20 space-x-2");
        // A width-bearing circle uses 13 to 16, so the following text bar starts at 18.
        AddSkeleton(builder, 13, SkeletonType.Circle, "h-5", "w-8");
        AddSkeleton(builder, 18, SkeletonType.Text, "h-4");
        builder.CloseElement();

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "flex items-center w-8 sm:w-20 space-x-2");
        AddSkeleton(builder, 24, SkeletonType.Circle, "h-5", "w-8");
        AddSkeleton(builder, 29, SkeletonType.Circle, "h-4");
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "grid grid-cols-2");

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "flex items-center w-10 sm:w-24 space-x-2");
        AddSkeleton(builder, 37, SkeletonType.Circle, "h-5", "w-8");
        AddSkeleton(builder, 42, SkeletonType.Text, "h-4");
        builder.CloseElement();

        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "flex items-center w-10 sm:w-24 space-x-2");
        AddSkeleton(builder, 48, SkeletonType.Circle, "h-5", "w-8");
        AddSkeleton(builder, 53, SkeletonType.Text, "h-4");
        builder.CloseElement();

        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Each call claims four sequence numbers starting at sequence: the component, then
    /// SkeletonType, Height and Width. When width is null the Width parameter is not passed,
    /// leaving Skeleton's own default, but its slot stays reserved. Callers must therefore space
    /// calls at least four apart.
    /// </summary>
    private static void AddSkeleton(RenderTreeBuilder builder, int sequence, SkeletonType type, string height, string? width = null)
    {
        builder.OpenComponent<Skeleton>(sequence);
        builder.AddComponentParameter(sequence + 1, "SkeletonType", type);
        builder.AddComponentParameter(sequence + 2, "Height", height);
        if (width is not null)
        {
            builder.AddComponentParameter(sequence + 3, "Width", width);
        }
        builder.CloseComponent();
    }
}
