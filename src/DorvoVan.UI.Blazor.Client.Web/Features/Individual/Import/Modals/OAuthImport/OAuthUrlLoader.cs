/*
 * Wraps content that depends on an OAuth auth URL. It shows a centered VerticalLoader until the
 * parent sets ShowChildContent, then renders ChildContent instead, and both sit inside a div that
 * gets Class. Separately, from initialization onward it forwards the Url of each
 * LoadImportAuthUrlAction to GetImportAuthUrl, so the parent learns of each new URL.
 */
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;
using Fluxor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.OAuthImport;
public class OAuthUrlLoader : StatefulComponent
{
    [Parameter]
    public Guid AccountId { get; set; }
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public EventCallback<string> GetImportAuthUrl { get; set; }
    [Parameter]
    public bool ShowChildContent { get; set; } = false;
    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Subscribing in OnInitialized covers the component's whole lifetime. Receiving a URL does
        // not switch off the spinner by itself, because only the parent's ShowChildContent decides
        // which branch renders.
        SubscribeToAction<LoadImportAuthUrlAction>(x =>
        {
            GetImportAuthUrl.InvokeAsync(x.Url);
        });
    }
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", Class);
        if (ShowChildContent)
        {
            __builder.AddContent(2, ChildContent);
        }
        else
        {
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "flex flex-grow items-center justify-center mt-4");
            __builder.OpenComponent<VerticalLoader>(5);
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        __builder.CloseElement();
    }
}
