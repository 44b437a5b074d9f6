/*
 * Renders a support dropdown in which a life-buoy icon toggles a Menu of five outside links: help,
 * a tutorial video, pricing, the blog and terms. Unlike the profile menu, it has no header or
 * footer. Its expander is a plain div with an onclick attribute rather than a component with an
 * OnClick parameter. The Menu instance is captured in MenuRef so that this click can toggle it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Agent.Header.Menus;

public class SupportMenu : CLComponentBase
{
    [Inject] public NavigationManager Navigator { get; set; }

    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, and read by RenderExpander to bind the
    /// click to ToggleExpand.
    /// </summary>
    private Menu MenuRef;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Menu>(0);
        // The expanded flag is ignored, so the expander looks the same whether the menu is open or
        // closed.
        builder.AddAttribute(1, "Expander", new RenderFragment<bool>(expanded => this.RenderExpander));
        builder.AddAttribute(8, "Items", new RenderFragment(this.RenderItems));
        // RenderExpander numbers its frames 2 to 7 and RenderItems numbers its frames 9 to 37, so
        // 38 follows both ranges and stays unique.
        builder.AddComponentReferenceCapture(38, menu => this.MenuRef = (Menu)menu);
        builder.CloseComponent();
    }

    private void RenderExpander(RenderTreeBuilder builder)
    {
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "text-gray-700 hover:text-gray-950 outline-none cursor-pointer");
        // ToggleExpand is read from MenuRef when this fragment renders, so the reference capture
        // must have run before Menu renders its expander.
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, this.MenuRef.ToggleExpand));
        builder.OpenComponent<Icon>(5);
        builder.AddComponentParameter(6, "Type", IconType.LifeBuoy);
        builder.AddComponentParameter(7, "Class", "w-6 h-6");
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MenuItem>(9);
        builder.AddComponentParameter(10, "Icon", IconType.QuestionMarkCircle);
        builder.AddComponentParameter(11, "Link", "https://help.taxtool.example/en/");
        builder.AddAttribute(12, "ChildContent", new RenderFragment(content => content.AddContent(13, "Get Help")));
        builder.CloseComponent();
        builder.AddMarkupContent(14, "\n        ");

        builder.OpenComponent<MenuItem>(15);
        builder.AddComponentParameter(16, "Icon", IconType.PlayCircle);
        builder.AddComponentParameter(17, "Link", "https://youtu.be/9D8fAIcKgao");
        builder.AddAttribute(18, "ChildContent", new RenderFragment(content => content.AddContent(19, "Tutorial Video")));
        builder.CloseComponent();
        builder.AddMarkupContent(20, "\n        ");

        builder.OpenComponent<MenuItem>(21);
        builder.AddComponentParameter(22, "Icon", IconType.CurrencyDollar);
        builder.AddComponentParameter(23, "Link", "https://www.taxtool.example/pricing");
        builder.AddAttribute(24, "ChildContent", new RenderFragment(content => content.AddContent(25, "Pricing")));
        builder.CloseComponent();
        builder.AddMarkupContent(26, "\n        ");

        builder.OpenComponent<MenuItem>(27);
        builder.AddComponentParameter(28, "Icon", IconType.Newspaper);
        builder.AddComponentParameter(29, "Link", "https://www.taxtool.example/blog");
        builder.AddAttribute(30, "ChildContent", new RenderFragment(content => content.AddContent(31, "Blog")));
        builder.CloseComponent();
        builder.AddMarkupContent(32, "\n        ");

        builder.OpenComponent<MenuItem>(33);
        builder.AddComponentParameter(34, "Icon", IconType.DocumentText);
        builder.AddComponentParameter(35, "Link", "https://www.taxtool.example/terms-conditions");
        // Unlike the other labels, this one is added as markup rather than text, so its ampersand
        // goes into the output as raw HTML instead of being encoded.
        builder.AddAttribute(36, "ChildContent", new RenderFragment(content => content.AddMarkupContent(37, "Terms & Conditions")));
        builder.CloseComponent();
    }
}
