/*
 * Renders one row of an account selector from the Option supplied by CLSelectOptionBase. A click
 * on the row and a change of the checkbox both go to Option.HandleClick. Accounts with a
 * ParentAccountId are indented beneath their parent. The row shows a platform image or, without
 * one, a wallet icon, then the display value with an optional verified badge and sub-value. A
 * check circle appears for a selected option in single-select mode.
 */
using System;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Accounts;

public class AccountOption : CLSelectOptionBase<Guid, Account>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Option.HandleClick));
        // Stops the row's click from propagating to enclosing elements, so only HandleClick reacts
        // to it.
        builder.AddEventStopPropagationAttribute(2, "onclick", true);

        // For example, a child account gives "pl-8 ". The trailing space separates it from
        // WrapperClass in the class string below; a top-level account adds nothing.
        string indentClass = Option.Data?.ParentAccountId != null ? "pl-8 " : "";
        builder.AddAttribute(3, "class", $"!text-gray-950 {indentClass}{Option.WrapperClass}");

        if (Option.ShowCheckbox)
        {
            builder.OpenComponent<Checkbox>(4);
            builder.AddComponentParameter(5, "Value", Option.Selected);
            // Value, ValueExpression and ValueChanged together form the binding triple Blazor
            // input components expect. ValueChanged routes the toggle to the same HandleClick as
            // the row.
            builder.AddComponentParameter(6, "ValueExpression", (Expression<Func<bool>>)(() => Option.Selected));
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<bool>(this, Option.HandleClick));
            builder.CloseComponent();
        }

        // With no ImageUrl, a bordered circle holding a small wallet icon takes the image's place
        // at the same 4×4 size.
        if (Option.ImageUrl != null)
        {
            builder.OpenElement(8, "img");
            builder.AddAttribute(9, "class", "w-4 h-4 object-contain rounded-full");
            builder.AddAttribute(10, "src", Option.ImageUrl);
            builder.AddAttribute(11, "alt", "platform icon");
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "flex items-center justify-center w-4 h-4 border border-gray-200 rounded-full");
            builder.OpenComponent<Icon>(14);
            builder.AddComponentParameter(15, "Type", IconType.Wallet);
            builder.AddComponentParameter(16, "Size", (Size?)Size.Small);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(17, "div");
        // whitespace-pre keeps spacing in the names as given, and overflow-hidden clips long text
        // to the row width.
        builder.AddAttribute(18, "class", "flex flex-grow items-center whitespace-pre max-w-screen-lg overflow-hidden");

        builder.OpenElement(19, "span");
        builder.AddContent(20, Option.DisplayValue);
        builder.CloseElement();

        if (Option.ShowVerified)
        {
            builder.OpenComponent<Icon>(21);
            builder.AddComponentParameter(22, "Type", IconType.Verified);
            builder.AddComponentParameter(23, "Size", (Size?)Size.XSmall);
            builder.AddComponentParameter(24, "Class", "text-primary-500 ml-1");
            builder.CloseComponent();
        }

        // The sub-value span is emitted only when DisplaySubValue is non-null, and truncate
        // shortens it with an ellipsis when space runs out.
        if (Option.DisplaySubValue != null)
        {
            builder.OpenElement(25, "span");
            builder.AddAttribute(26, "class", "text-base font-regular text-gray-700 truncate ml-1.5");
            builder.AddContent(27, Option.DisplaySubValue);
            builder.CloseElement();
        }

        builder.CloseElement();

        var option = Option;
        // All four conditions must hold, so in multiselect mode, or for unselected options, no
        // check circle is drawn.
        if (option != null && !option.Multiselect && option.Selected && option.ShowCheckCircle)
        {
            builder.OpenComponent<Icon>(28);
            builder.AddComponentParameter(29, "Type", IconType.CheckCircle);
            builder.AddComponentParameter(30, "Size", (Size?)Size.XSmall);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
