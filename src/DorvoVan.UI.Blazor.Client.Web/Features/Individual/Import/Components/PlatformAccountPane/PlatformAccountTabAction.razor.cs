/*
 * Renders a full-width "Add … Account" row with a plus icon, built from `Name`. It raises
 * `OnClick` when enabled. Implementing `IClickable` and `IDisabled` exposes `OnClick` and
 * `Disabled` through those interfaces.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

// ReSharper disable RedundantNameQualifier

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.PlatformAccountPane;

public class PlatformAccountTabAction : ComponentBase, IClickable, IDisabled
{
    private const string Account = "Account";

    private string AddAccount => $"Add {Name} {AddAccountSuffix}";

    /// <summary>
    /// `EndsWith` here is case-sensitive. `Name` "Bank" gives the suffix "Account", so the label is
    /// "Add Bank Account". `Name` "Savings Account" gives a null suffix, so the label is "Add
    /// Savings Account " with a trailing space. A null `Name` makes `?.` yield null and `is true`
    /// false, so the label is "Add  Account".
    /// </summary>
    private string? AddAccountSuffix => Name?.EndsWith(Account) is true ? null : Account;

    [Parameter]
    public string? Name { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // `Disabled` only changes the cursor class here. The hover text color still applies.
        __builder.AddAttribute(1, "class", $"w-full p-2 mt-3 mb-2.5 flex flex-row items-center rounded space-x-2.5 text-base font-medium text-gray-800 hover:text-gray-950 {(Disabled ? "cursor-default" : "cursor-pointer")} group transition duration-200");
        // The whole row is the click target, not just the icon or text. No click handler is
        // attached while Disabled is true.
        if (!Disabled)
        {
            __builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        }

        __builder.OpenElement(3, "div");
        // The `group-hover` classes tie the icon's background and color to hovering anywhere on
        // the outer row, which carries the `group` class.
        __builder.AddAttribute(4, "class", "flex items-center content-center w-4.5 h-4.5 ml-0.5 mr-3.5 bg-gray-100 rounded group-hover:bg-primary-100");
        __builder.OpenComponent<Icon>(5);
        __builder.AddComponentParameter(6, "Type", IconType.CirclePlus);
        __builder.AddComponentParameter(7, "Size", (Size?)Size.Small);
        __builder.AddComponentParameter(8, "Class", "m-auto text-gray-800 group-hover:text-primary-400");
        __builder.CloseComponent();
        __builder.CloseElement();

        __builder.AddContent(9, AddAccount);

        __builder.CloseElement();
    }

}
