/*
 * Renders one settings row with a title block and a Body slot beside it, plus an optional Footer
 * after the row. The title block holds the header text, an optional icon (wrapped in a tooltip
 * when tooltip text is given), a sub-header and an optional warning. UseSingleRowMobile and the sm
 * breakpoint decide whether the title block and Body stack or sit side by side. All content comes
 * from parameters, and the component keeps no other state.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Icon = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;
using Placement = DorvoVan.UI.Blazor.Components.Enums.Placement;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings;

public class SettingsRow : ComponentBase
{
    private const string HeaderWrapperClass = "flex flex-col my-auto mr-4";
    private const string HeaderClass = "text-lg font-medium text-gray-950 flex items-center";
    private const string SubHeaderWrapperClass = "flex flex-row md:items-center pt-1 space-x-1";
    private const string SubHeaderClass = "text-md font-normal text-gray-800";
    
    /// <summary>
    /// Null means no icon is drawn; IconClass and the tooltip parameters are read only when this
    /// has a value.
    /// </summary>
    [Parameter]
    public IconType? Icon { get; set; } = null;
    [Parameter]
    public string? IconClass { get; set; } = null;
    [Parameter]
    public Placement IconTooltipPlacement { get; set; } = Placement.Top;
    [Parameter]
    public string? IconTooltipContent { get; set; } = null;
    [Parameter]
    public string Header { get; set; } = string.Empty;
    [Parameter]
    public string SubHeader { get; set; } = string.Empty;
    /// <summary>
    /// When set, this replaces the SubHeader paragraph entirely, so SubHeader is then ignored.
    /// </summary>
    [Parameter] 
    public RenderFragment? SubHeaderFragment { get; set; } = null;
    [Parameter]
    public RenderFragment Body { get; set; } = null!;
    [Parameter]
    public RenderFragment? Footer { get; set; } = null;
    [Parameter]
    public bool UseSingleRowMobile { get; set; }

    [Parameter]
    public string? Warning { get; set; }
    
    /// <summary>
    /// With UseSingleRowMobile false the row stacks vertically below sm and turns horizontal from
    /// sm up; with true it stays a horizontal row at every width.
    /// </summary>
    private string RowWrapperClass => UseSingleRowMobile
        ? "flex flex-row justify-between md:items-center px-6 py-5 w-full"
        : "flex flex-col sm:flex-row justify-between md:items-center px-6 py-5 w-full";

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", RowWrapperClass);
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", HeaderWrapperClass);
        __builder.OpenElement(4, "h3");
        __builder.AddAttribute(5, "class", HeaderClass);
        __builder.AddContent(6, Header);
        if (Icon.HasValue)
        {
            // The tooltip text picks the branch: non-null content, even an empty string, wraps the
            // icon in a Tooltip, and null renders the bare icon; both branches pass the same Type,
            // Class and tiny Size.
            if (IconTooltipContent != null)
            {
                __builder.OpenComponent<Tooltip>(7);
                __builder.AddComponentParameter(8, "WrapperClass", "flex items-center");
                __builder.AddComponentParameter(9, "Placement", (Placement?)IconTooltipPlacement);
                __builder.AddComponentParameter(10, "Content", IconTooltipContent);
                __builder.AddAttribute(11, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<Icon>(12);
                    __builder2.AddComponentParameter(13, "Type", Icon.Value);
                    __builder2.AddComponentParameter(14, "Class", IconClass);
                    __builder2.AddComponentParameter(15, "Size", Size.Tiny);
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenComponent<Icon>(16);
                __builder.AddComponentParameter(17, "Type", Icon.Value);
                __builder.AddComponentParameter(18, "Class", IconClass);
                __builder.AddComponentParameter(19, "Size", Size.Tiny);
                __builder.CloseComponent();
            }
        }
        // Closing the h3 here keeps the icon inside the heading, next to its text.
        __builder.CloseElement();
        __builder.AddMarkupContent(20, "\n        ");
        __builder.OpenElement(21, "div");
        __builder.AddAttribute(22, "class", SubHeaderWrapperClass);
        if (SubHeaderFragment != null)
        {
            __builder.AddContent(23, SubHeaderFragment);
        }
        else
        {
            __builder.OpenElement(24, "p");
            __builder.AddAttribute(25, "class", SubHeaderClass);
            __builder.AddContent(26, SubHeader);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        
        // The warning is drawn only for a non-empty string, so null and empty both skip it; it
        // sits inside the title block under the sub-header, with a fixed warning icon.
        if (!string.IsNullOrEmpty(Warning))
        {
            __builder.OpenElement(27, "div");
            __builder.AddAttribute(28, "class", "flex flex-row items-center text-gray-800 text-md");
            __builder.OpenComponent<Icon>(29);
            __builder.AddComponentParameter(30, "Type", IconType.Warning);
            __builder.AddComponentParameter(31, "Size", Size.Tiny);
            __builder.AddComponentParameter(32, "Class", "text-warning-300 mr-1");
            __builder.CloseComponent();
            __builder.AddMarkupContent(33, "\n                ");
            __builder.AddContent(34, Warning);
            __builder.CloseElement();
        }

        // This closes the title block; Body gets its own div whose top margin applies only below
        // sm, spacing it from the title when the row stacks.
        __builder.CloseElement();
        __builder.AddMarkupContent(35, "\n    ");
        __builder.OpenElement(36, "div");
        __builder.AddAttribute(37, "class", "mt-2 sm:mt-0");
        __builder.AddContent(38, Body);
        __builder.CloseElement();
        __builder.CloseElement();
        // Footer is added after the row's outer div closes, so it sits outside the row's flex
        // layout rather than beside Body.
        if (Footer != null)
        {
            __builder.AddContent(39, Footer);
        }
    }
}
