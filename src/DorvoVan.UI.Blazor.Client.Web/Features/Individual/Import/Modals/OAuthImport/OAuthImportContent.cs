/*
 * Renders the body of the OAuth import dialog: a note on read-only access, an optional link to the
 * platform's import guide, a start-date settings form, and a Cancel / Sync Transactions footer.
 * Everything sits inside OAuthUrlLoader, which shows a spinner until the selected account's OAuth
 * auth URL is reported loaded in AccountsState. The loader also hands each URL carried by a
 * LoadImportAuthUrlAction back through SetAuthUrl. A change in the settings form dispatches a
 * LoadImportAuthUrlRequestAction, so a URL is requested for the chosen start date and ends up in
 * _authUrl, which the Sync link points at.
 */
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;

using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.OAuthImport;

public class OAuthImportContent : StatefulComponent
{
    [Inject] public required IAppConfig AppConfig { get; set; }
    [Inject] public required IState<ImportState> ImportState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IStateLoader<AccountsState> AccountState { get; set; }

    [Parameter]
    public Guid AccountId { get; set; }
    [Parameter]
    public Platform? Platform { get; set; }
    [Parameter]
    public EventCallback OnCancel { get; set; }
    /// <summary>
    /// Yields only the OAuth entries of this account's import history. It is null when the account
    /// has no history entry or that entry's Value is null, and it is empty when entries exist but
    /// none are OAuth; the render treats null and empty the same way.
    /// </summary>
    private IEnumerable<global::DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory>? OAuthImportHistory =>
        ImportState.Value.ImportHistory.TryGetValue(AccountId, out var importHistory) &&
        importHistory.Value is not null ? importHistory.Value.Where(o => o.ImportMethodType == ImportMethodType.OAuth) : null;
    /// <summary>
    /// True only when ImportState has a selected account, AccountsState holds that account, and
    /// that account's OAuthImportAuthUrl reports LoadingValue.Loaded. On that path the getter also
    /// sets _firstRenderCompleted, so reading it has a side effect. It checks
    /// ImportState.SelectedAccountId, not the AccountId parameter.
    /// </summary>
    private bool ShowOAuthChildContent
    {
        get
        {
            if (ImportState.Value.SelectedAccountId is not null)
            {
                if (AccountState.Value.Accounts.ContainsKey(ImportState.Value.SelectedAccountId.Value))
                {
                    if (AccountState.Value.Accounts[ImportState.Value.SelectedAccountId.Value].OAuthImportAuthUrl?.LoadingValue is LoadingValue.Loaded)
                    {
                        return _firstRenderCompleted = true;
                    }
                }
            }
            return false;
        }
    }
    /// <summary>
    /// The last URL received from OAuthUrlLoader, and null until one arrives. Blazor leaves out a
    /// null-valued attribute, so until then the Sync link renders without an href.
    /// </summary>
    private string? _authUrl;
    /// <summary>
    /// Latched to true by the ShowOAuthChildContent getter and never reset here, so the child
    /// content stays visible once the URL has loaded even if its loading state later changes.
    /// </summary>
    private bool _firstRenderCompleted;

    private void SetAuthUrl(string authUrl)
    {
        _authUrl = authUrl;
    }

    /// <summary>
    /// Runs on every form change, so each new start date requests a fresh auth URL for AccountId.
    /// StartingDate is read as Unix milliseconds, so "1000" becomes one second after the Unix
    /// epoch. A null form or date sends a null ImportStartDate, and a non-numeric string makes
    /// long.Parse throw.
    /// </summary>
    private void HandleImportSettingsFormChange(ImportModalSettings.ImportSettingsForm importSettingsForm)
    {
        Dispatcher.Dispatch(new LoadImportAuthUrlRequestAction()
        {
            AccountId = AccountId,
            ImportStartDate = importSettingsForm?.StartingDate != null ? DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(importSettingsForm.StartingDate)) : null
        });
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<OAuthUrlLoader>(0);
        // Because of the short-circuit, ShowOAuthChildContent is no longer evaluated here once the
        // flag has latched, so the spinner does not come back.
        __builder.AddComponentParameter(1, "ShowChildContent", _firstRenderCompleted || ShowOAuthChildContent);
        __builder.AddComponentParameter(2, "GetImportAuthUrl", EventCallback.Factory.Create<string>(this, SetAuthUrl));
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(4, "div");
            __builder2.OpenElement(5, "div");
            __builder2.AddAttribute(6, "class", "text-base font-normal flex-grow text-gray-700");
            __builder2.AddContent(7, AppConfig.AppDisplayName);
            __builder2.AddMarkupContent(8, " uses read only access to import your transactions. This does not give access to private keys nor any ability to move your funds.");
            __builder2.CloseElement();
            // The guide link is rendered only when a Platform was passed and it lists an OAuth
            // help URL; the ?? false covers a null Platform.
            if (Platform?.HelpGuideUrls.ContainsKey(ImportMethodType.OAuth) ?? false)
            {
                __builder2.OpenElement(9, "a");
                __builder2.AddAttribute(10, "href", Platform.HelpGuideUrls[ImportMethodType.OAuth]);
                __builder2.AddAttribute(11, "target", "_blank");
                __builder2.AddAttribute(12, "class", "flex items-center rounded-md bg-gray-50 text-base font-semibold py-3 px-4 mt-4 border hover:border-primary-300 focus-visible:outline-none focus:outline-none outline-none");
                __builder2.OpenElement(13, "span");
                __builder2.AddAttribute(14, "class", "flex-grow");
                __builder2.AddContent(15, "Read The ");
                __builder2.AddContent(16, Platform?.Name);
                __builder2.AddContent(17, " Import Guide");
                __builder2.CloseElement();
                __builder2.OpenComponent<Icon>(18);
                __builder2.AddComponentParameter(19, "Type", DorvoVan.UI.Common.Enums.IconType.OpenInBrowser);
                __builder2.AddComponentParameter(20, "Size", Size.Medium);
                __builder2.AddComponentParameter(21, "Class", "text-primary-400");
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            // Start-date settings are offered only when the account has no earlier OAuth import.
            if (OAuthImportHistory == null || !OAuthImportHistory.Any())
            {
                __builder2.OpenElement(22, "div");
                __builder2.AddAttribute(23, "class", "mt-5 mb-3");
                __builder2.AddMarkupContent(24, "<hr class=\"mt-2 mb-4 border-gray-300\">");
                __builder2.OpenComponent<ImportModalSettings>(25);
                __builder2.AddComponentParameter(26, "OnFormChange", EventCallback.Factory.Create<ImportModalSettings.ImportSettingsForm>(this, HandleImportSettingsFormChange));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            __builder2.CloseElement();

            // Footer
            __builder2.OpenElement(27, "div");
            __builder2.AddAttribute(28, "class", "justify-end pt-2 w-full flex flex-row");
            __builder2.OpenElement(29, "div");
            __builder2.AddAttribute(30, "class", "flex space-x-4 justify-center");
            __builder2.OpenComponent<Button>(31);
            __builder2.AddComponentParameter(32, "DisplayType", DorvoVan.UI.Common.Enums.DisplayType.Stroked);
            __builder2.AddComponentParameter(33, "Size", Size.Medium);
            // Cancel does nothing itself and only forwards to the parent's OnCancel.
            __builder2.AddComponentParameter(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancel));
            __builder2.AddAttribute(35, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddContent(36, "Cancel")));
            __builder2.CloseComponent();
            // target _self makes the link replace the current page with the provider's auth URL
            // instead of opening a new tab.
            __builder2.OpenElement(37, "a");
            __builder2.AddAttribute(38, "href", _authUrl);
            __builder2.AddAttribute(39, "target", "_self");
            __builder2.OpenComponent<Button>(40);
            __builder2.AddComponentParameter(41, "PrefixIcon", DorvoVan.UI.Common.Enums.IconType.Sync);
            __builder2.AddComponentParameter(42, "DisplayType", DorvoVan.UI.Common.Enums.DisplayType.Primary);
            // Reads the live ShowOAuthChildContent rather than the latched flag, so the button
            // follows the current loading state of the URL.
            __builder2.AddComponentParameter(43, "Disabled", !ShowOAuthChildContent);
            __builder2.AddComponentParameter(44, "Size", Size.Medium);
            __builder2.AddAttribute(45, "ChildContent", (RenderFragment)(__builder3 => __builder3.AddMarkupContent(46, "&nbsp;Sync Transactions")));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();
    }
}
