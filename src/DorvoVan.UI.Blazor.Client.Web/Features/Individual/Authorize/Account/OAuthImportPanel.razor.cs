/*
 * Drives and reports the OAuth code exchange from two loaded state stores. Once individual state
 * has loaded, it mounts ExtractOAuthQueryParams, whose initialization dispatches the exchange.
 * Until the exchange's loading value reaches Loaded, a spinner is shown. After that, a failure
 * message with a button back to the import page appears only when the accounts state marks the
 * import as failed.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Authorize.Account;

public class OAuthImportPanel : StatefulComponent
{
    [Inject]
    public IStateLoader<IndividualState>? IndividualState { get; set; }

    [Inject]
    public IStateLoader<AccountsState>? AccountsState { get; set; }

    [Inject]
    public NavigationManager? Navigator { get; set; }

    [Parameter]
    public string? State { get; set; }

    [Parameter]
    public string? Code { get; set; }

    private void GoToImport()
    {
        // Navigates inside the app without forcing a full page load. It adds a history entry
        // instead of replacing the current one.
        Navigator.NavigateTo("/individual/import", false, false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex justify-center mt-6");

        // The extractor dispatches in OnInitialized. The exchange therefore starts on the first
        // render where individual state is loaded, and does not repeat while the extractor stays
        // mounted.
        if (IndividualState.Value.LoadingValue == LoadingValue.Loaded)
        {
            builder.OpenComponent<ExtractOAuthQueryParams>(2);
            builder.AddComponentParameter(3, "State", State);
            builder.AddComponentParameter(4, "Code", Code);
            builder.CloseComponent();
        }

        if (AccountsState.Value.ExchangeOAuthTokenLoadingValue == LoadingValue.Loaded)
        {
            // A successful exchange renders only the empty outer div from this component.
            if (AccountsState.Value.OAuthImportFailed)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "flex flex-col space-y-5");
                builder.AddMarkupContent(7, "<p class=\"text-base font-medium text-gray-800\">\n                    Failed to authorize. Return to Import page and try again.\n                </p>\n                ");
                builder.OpenComponent<Button>(8);
                builder.AddComponentParameter(9, "DisplayType", (DisplayType?)DisplayType.Primary);
                builder.AddComponentParameter(10, "Size", (Size?)Size.Small);
                builder.AddComponentParameter(11, "FullWidth", true);
                builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToImport));
                builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(14, "Go To Import Page")));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }
        else
        {
            // Shown whenever the exchange has not reached Loaded, whether or not the extractor has
            // been mounted yet.
            builder.OpenComponent<VerticalLoader>(15);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
