/*
 * Draws a grey placeholder block. Its size comes from width and height class names, its shape from
 * SkeletonType and its motion from Animation. All these classes go onto one div. An inline style
 * block follows it and defines animate-wave: a gradient pseudo-element that slides across the
 * block from left to right, clipped by overflow-hidden. That style block is emitted with every
 * Skeleton rendered.
 */
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Components.Common.Skeleton;

public class Skeleton : Base.CLComponentBase
{
    private const string WrapperCommonClass = "relative overflow-hidden bg-gray-200";
    [Parameter]
    public SkeletonType SkeletonType { get; set; }
    /// <summary>
    /// Width and Height take class names, not lengths, such as "w-32" or "h-4"; the defaults fill
    /// the parent.
    /// </summary>
    [Parameter]
    public string Width { get; set; } = "w-full";
    [Parameter]
    public string Height { get; set; } = "h-full";
    [Parameter]
    public Animation Animation { get; set; } = Animation.Wave;
    private string WrapperClasses => $"{Class} {WrapperCommonClass} {Height} {Width} {AnimationClass} {SkeletonTypeClass}";
    /// <summary>
    /// Rectangle and unlisted types add no rounding, so corners stay square.
    /// </summary>
    private string? SkeletonTypeClass
    {
        get
        {
            return SkeletonType switch
            {
                SkeletonType.Circle => "rounded-full",
                SkeletonType.Text => "rounded-md",
                SkeletonType.Rectangle => null,
                _ => null
            };
        }
    }
    /// <summary>
    /// Wave is the default, so a Skeleton slides unless Animation is set to None or Pulse.
    /// </summary>
    private string? AnimationClass
    {
        get
        {
            return Animation switch
            {
                Animation.None => null,
                Animation.Pulse => "animate-pulse",
                Animation.Wave => "animate-wave",
                _ => null
            };
        }
    }
#pragma warning restore 1998
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClasses);
        __builder.CloseElement();
        __builder.AddMarkupContent(2, "\n\n\n");
        // The wave's ::after layer relies on the relative position and overflow-hidden from
        // WrapperCommonClass to stay inside the block. It starts after 0.5 s and repeats every 1.6
        // s.
        __builder.AddMarkupContent(3, "<style>\n    /* Animation Wave */\n    .animate-wave::after {\n        top: 0;\n        left: 0;\n        right: 0;\n        bottom: 0;\n        content: \"\";\n        position: absolute;\n        animation: skeleton-keyframes-wave 1.6s linear .5s infinite;\n        transform: translateX(-100%);\n        background: linear-gradient(90deg,transparent,rgba(0,0,0,.04),transparent);\n    }\n\n    @-webkit-keyframes skeleton-keyframes-wave {\n        0% {\n            -webkit-transform: translateX(-100%);\n        }\n        60% {\n            -webkit-transform: translateX(100%);\n        }\n        100% {\n            -webkit-transform: translateX(100%);\n        }\n    }\n\n    @keyframes skeleton-keyframes-wave {\n        0% {\n            -webkit-transform: translateX(-100%);\n            transform: translateX(-100%);\n        }\n        60% {\n            -webkit-transform: translateX(100%);\n            transform: translateX(100%);\n        }\n        100% {\n            -webkit-transform: translateX(100%);\n            transform: translateX(100%);\n        }\n    }\n</style>");
    }
#pragma warning restore 1998
}
