/*
 * Renders one select option row from the inherited Option item. The row is a clickable wrapper
 * div, then an optional checkbox, an optional image, the truncated display text, and optional
 * check-circle and verified icons. Both the wrapper click and the checkbox's ValueChanged call
 * Option.HandleClick, so either one reports the item's Id through OnClick.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Options;

public class SelectOption<TValue, TData> : CLSelectOptionBase<TValue, TData>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Option.HandleClick));
        // Stops the click from bubbling past this row, so enclosing elements with their own
        // onclick handlers do not also receive it.
        builder.AddEventStopPropagationAttribute(2, "onclick", true);
        builder.AddAttribute(3, "class", Option.WrapperClass);

        if (Option.ShowCheckbox)
        {
            builder.OpenComponent<Checkbox>(4);
            // The checkbox only mirrors Option.Selected. The record is init-only, and the bool
            // passed to ValueChanged is dropped because HandleClick takes no argument.
            builder.AddComponentParameter(5, "Value", Option.Selected);
            builder.AddComponentParameter(6, "ValueExpression", (Expression<Func<bool>>)(() => Option.Selected));
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<bool>(this, Option.HandleClick));
            builder.CloseComponent();
        }

        // An image is added only for a non-null, non-empty ImageUrl.
        if (!string.IsNullOrEmpty(Option.ImageUrl))
        {
            builder.OpenElement(8, "img");
            builder.AddAttribute(9, "class", Option.IconClass);
            builder.AddAttribute(10, "src", Option.ImageUrl);
            builder.AddAttribute(11, "alt");
            builder.CloseElement();
        }

        builder.OpenElement(12, "div");
        // Keeps the display text on one line and cuts it with an ellipsis instead of wrapping.
        builder.AddAttribute(13, "class", "whitespace-pre max-w-screen-lg truncate");
        builder.AddContent(14, Option.DisplayValue);
        builder.CloseElement();

        // The check circle needs both Selected and ShowCheckCircle to be true.
        if (Option is { Selected: true, ShowCheckCircle: true })
        {
            builder.OpenComponent<Icon.Icon>(15);
            builder.AddComponentParameter(16, "Type", IconType.CheckCircle);
            builder.AddComponentParameter(17, "Size", (Enums.Size?)Enums.Size.Small);
            builder.CloseComponent();
        }

        if (Option.ShowVerified)
        {
            builder.OpenComponent<Icon.Icon>(18);
            builder.AddComponentParameter(19, "Type", IconType.Verified);
            builder.AddComponentParameter(20, "Size", (Enums.Size?)Enums.Size.Small);
            builder.AddComponentParameter(21, "Class", "text-primary-500");
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
