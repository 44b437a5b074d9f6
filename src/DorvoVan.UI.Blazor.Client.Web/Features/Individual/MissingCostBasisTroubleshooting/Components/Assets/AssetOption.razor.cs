/*
 * Renders one row of an asset dropdown. The row is a clickable container that sends clicks to the
 * option's own handler, and it can hold a checkbox, the asset's icon, the display name with an
 * optional verified mark, an optional amount with a pie icon, and a trailing check mark. Every
 * value and flag is read from the inherited Option, so the row keeps no state of its own and only
 * mirrors what the select passes in.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Assets.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Assets.Models;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.Assets;

public class AssetOption : CLSelectOptionBase<string, AssetMissingBasisImpact>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // A click anywhere on the row goes to Option.HandleClick, so selecting does not depend on
        // hitting the checkbox or the label.
        __builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Option.HandleClick));
        // Propagation is stopped so the click is handled by this row and does not bubble on to
        // ancestor elements.
        __builder.AddEventStopPropagationAttribute(2, "onclick", true);
        // A selected row gets the highlight classes. An unselected row just gets an extra space
        // between classes, which has no effect.
        __builder.AddAttribute(3, "class", Option.WrapperClass + " " + (Option.Selected ? "bg-primary-100 !text-gray-950" : string.Empty) + " !py-2");

        // The checkbox is shown only when the option asks for it.
        if (Option.ShowCheckbox)
        {
            __builder.OpenComponent<Checkbox>(4);
            __builder.AddComponentParameter(5, "Value", Option.Selected);
            // ValueExpression gives the Checkbox a field to bind to. ValueChanged sends a toggle
            // through the same HandleClick used by the row click.
            __builder.AddComponentParameter(6, "ValueExpression", (Expression<Func<bool>>)(() => Option.Selected));
            __builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<bool>(this, Option.HandleClick));
            __builder.CloseComponent();
        }

        __builder.OpenComponent<AssetIcon>(8);
        // Data can be null, and then the icon gets a null asset. The cast makes the argument match
        // the icon's nullable parameter type.
        __builder.AddComponentParameter(9, "Asset", (Asset?)Option.Data?.Asset);
        __builder.AddComponentParameter(10, "WrapperClass", Option.IconClass);
        // The icon's tooltip is turned off inside the list.
        __builder.AddComponentParameter(11, "DisableTooltip", true);
        __builder.CloseComponent();
        __builder.AddMarkupContent(12, "\n\n    \n    ");
        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "flex flex-grow items-center whitespace-pre max-w-screen-lg overflow-hidden");
        __builder.OpenElement(15, "span");
        __builder.AddContent(16, Option.DisplayValue);
        __builder.CloseElement();

        if (Option.ShowVerified)
        {
            __builder.OpenComponent<Icon>(17);
            __builder.AddComponentParameter(18, "Type", IconType.CircleCheck);
            __builder.AddComponentParameter(19, "Size", (Size?)Size.Tiny);
            __builder.AddComponentParameter(20, "Class", "text-primary-500 ml-1");
            __builder.CloseComponent();
        }

        // AssetPicker sets DisplaySubValue to an empty string when the impact is at most 0.01.
        // Such rows show only the name, with no pie icon or amount.
        if (!string.IsNullOrEmpty(Option.DisplaySubValue))
        {
            __builder.OpenElement(21, "span");
            __builder.AddAttribute(22, "class", "ml-2");
            __builder.OpenComponent<Icon>(23);
            __builder.AddComponentParameter(24, "Type", IconType.PieChart);
            __builder.AddComponentParameter(25, "Size", (Size?)Size.Small);
            __builder.AddComponentParameter(26, "Class", "text-danger-300");
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(27, "\n            ");
            __builder.OpenElement(28, "span");
            __builder.AddAttribute(29, "class", "text-sm font-regular text-gray-800 truncate ml-0.5");
            __builder.AddContent(30, Option.DisplaySubValue);
            __builder.CloseElement();
        }
        __builder.CloseElement();

        // The trailing check appears only when all three hold: the select is single-choice, this
        // option is selected, and ShowCheckCircle is set. If any one is false, nothing is drawn.
        if (Option is {Multiselect: false, Selected: true, ShowCheckCircle: true})
        {
            __builder.OpenComponent<Icon>(31);
            __builder.AddComponentParameter(32, "Type", IconType.Check);
            __builder.AddComponentParameter(33, "Size", (Size?)Size.Tiny);
            __builder.AddComponentParameter(34, "Class", "text-primary-400");
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
}
