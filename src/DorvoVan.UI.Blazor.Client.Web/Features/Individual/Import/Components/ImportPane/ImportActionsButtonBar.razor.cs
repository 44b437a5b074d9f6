/*
 * Renders the action controls for one account on one platform: an optional Import File button,
 * then either a dropdown menu of actions for an account that is already connected, or a single
 * connect button. Which of the last two appears is decided by ShowActionMenu. ShowActionMenu reads
 * the account's authorization and stored credentials from the injected accounts state, so the
 * choice is made again on every render. Menu items and buttons forward to the import service with
 * the Platform and Account parameters. Copy actions go through the JS runtime and the snackbar.
 * The captured Menu reference is shared by the expander button, which toggles it, and the copy
 * handler, which closes the menu after copying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;

using Microsoft.AspNetCore.Components;

using Platform = DorvoVan.UI.State.Features.Global.Platforms.Models.Platform;
using PlatformType = DorvoVan.UI.State.Features.Global.Platforms.Enums.PlatformType;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane;

/// <summary>
/// Platform and Account are dereferenced on every render without null checks, so both parameters
/// must be set before the first render.
/// </summary>
public class ImportActionsButtonBar : StatefulComponent
{
    /// <summary>
    /// Set by the component reference capture when the action menu renders, and left unset while
    /// ShowActionMenu is false. It supplies the expander's toggle handler and chevron direction,
    /// and lets a copy close the menu.
    /// </summary>
    private Menu _menu;

    [Inject] public required ISnackbarService SnackbarService { get; set; }
    [Inject] public required IJSRuntimeService JSRuntime { get; set; }
    [Inject] public required IStateUtils StateUtils { get; set; }

    [Inject] public required IImportService ImportService { get; set; }
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Parameter] public required Platform Platform { get; set; }
    [Parameter] public required Account Account { get; set; }

    /// <summary>
    /// Chooses between the connected-account menu and the connect button. Exchange accounts need
    /// authorization in the accounts state, blockchain accounts need a stored blockchain address,
    /// and wallet accounts need at least one child account. Any other platform type never shows the
    /// menu.
    /// </summary>
    private bool ShowActionMenu
    {
        get
        {
            switch (Platform.Type)
            {
                case PlatformType.Exchange:
                {
                    return AccountsState.Value.GetAccountIsAuthorized(Account.Id);
                }

                case PlatformType.Blockchain:
                {
                    return Address != null;
                }

                case PlatformType.Wallet:
                {
                    return Account.ChildAccountIds.Count > 0;
                }

                default:
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the accounts state has no credentials entry for this account id, so the
    /// dictionary indexer below is only reached for a key that exists.
    /// </summary>
    private Resource<AccountCredentials>? AccountCredentialsResource
    {
        get
        {
            if (!AccountsState.Value.CredentialsByAccount.ContainsKey(Account.Id))
            {
                return null;
            }

            return AccountsState.Value.CredentialsByAccount[Account.Id];
        }
    }

    /// <summary>
    /// Finds the token whose key equals the description string of the BlockchainAddress key. The
    /// result is null when there is no credentials resource, the resource has no loaded value, or
    /// no token carries that key.
    /// </summary>
    private string? Address => AccountCredentialsResource
        ?.Value
        ?.CredentialTokens
        .FirstOrDefault(c => c.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString())
        ?.Value;

    /// <summary>
    /// Shortens an address for display. Null gives an empty string, and an address of 16 characters
    /// or fewer is returned unchanged. A 42-character address keeps its first 6 and last 4
    /// characters around an ellipsis, giving 13 characters.
    /// </summary>
    private static string? GetShortenedAddress(string? address)
    {
        if (address == null)
        {
            return string.Empty;
        }

        if (address.Length <= 16)
        {
            return address;
        }

        return address[..6] +
               "..." +
               address[^4..];
    }

    /// <summary>
    /// Does the same token lookup as Address but for any account id, and is used for each child
    /// account of a wallet. A missing entry, a null resource or an unloaded value all give null.
    /// </summary>
    private string? GetWalletAddressForAccount(Guid accountId)
    {
        if (!AccountsState.Value.CredentialsByAccount.TryGetValue(
                accountId,
                out Resource<AccountCredentials>? value))
            return null;

        if (value == null)
            return null;

        return value.Value?.CredentialTokens
            .FirstOrDefault(token => token.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString())?.Value;
    }

    /// <summary>
    /// Label for the connect button shown while the menu is hidden. Wallet and blockchain platforms
    /// share the same wording.
    /// </summary>
    private string ButtonText =>
        Platform.Type switch
        {
            PlatformType.Exchange => "Connect API",
            PlatformType.Wallet => "Connect Wallet",
            PlatformType.Blockchain => "Connect Wallet",
            _ => string.Empty
        };

    /// <summary>
    /// Label on the menu's expander button. A blockchain account shows its shortened address. A
    /// wallet counts its child accounts with singular or plural wording, so 1 gives "1 address
    /// connected" and 3 gives "3 addresses connected".
    /// </summary>
    private string ConnectedMenuButtonText =>

        Platform.Type switch
        {
            PlatformType.Exchange =>
                "Manage API",
            PlatformType.Blockchain =>
                GetShortenedAddress(Address),
            PlatformType.Wallet =>
                $"{Account.ChildAccountIds.Count} {(Account.ChildAccountIds.Count == 1 ? "address" : "addresses")} connected",
            _ => string.Empty
        };

    /// <summary>
    /// Only wallet platforms get the label that also mentions adding an address; the menu item
    /// calls Sync on every platform type.
    /// </summary>
    private string SyncItemText =>
        Platform.Type == PlatformType.Wallet ?
            "Re-Sync / Add Address" :
            "Re-Sync";

    /// <summary>
    /// Copies the address, confirms with a success snackbar, then toggles the open menu shut. A
    /// null or empty address returns before any of this, which covers child accounts whose
    /// credentials hold no address. Only menu items call this method, so the menu reference is
    /// already captured when it runs.
    /// </summary>
    private async Task CopyAddressToClipboard(string address)
    {
        if (string.IsNullOrEmpty(address))
        {
            return;
        }

        await JSRuntime.CopyToClipboard(address);

        SnackbarService.Add(
            "Wallet Address Copied",
            UI.Common.Enums.DisplayType.Success);

        await _menu.ToggleExpand();
    }

    /// <summary>
    /// Connect, Disconnect and Sync hand the work to the import service. Connect and Sync pass only
    /// the account id, while Disconnect passes the whole Account.
    /// </summary>
    private async Task Connect()
    {
        await ImportService.Connect(Platform, Account.Id);
    }

    private async Task Disconnect()
    {
        await ImportService.Disconnect(Platform, Account);
    }

    private async Task Sync()
    {
        await ImportService.Sync(Platform, Account.Id);
    }

    private async Task OpenFileImportModal()
    {
        await ImportService.OpenFileImportModal(Platform);
    }

    #pragma warning disable 1998
    /// <summary>
    /// The numeric first arguments are the fixed sequence positions Blazor uses to diff one render
    /// against the next, so each call site keeps its own constant number.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The Import File button appears whenever the platform supports file import, whether or
        // not the connect controls below render.
        if (Platform.ImportMethodTypes.Contains(DorvoVan.UI.State.Features.Individual.Import.Core.Enums.ImportMethodType.File))
        {
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Buttons.Button>(0);
            __builder.AddComponentParameter(1, "PrefixIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.IconType>>(new System.Nullable<DorvoVan.UI.Common.Enums.IconType>(DorvoVan.UI.Common.Enums.IconType.Add)));
            __builder.AddComponentParameter(2, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Blazor.Components.Enums.Size>>(new System.Nullable<DorvoVan.UI.Blazor.Components.Enums.Size>(DorvoVan.UI.Blazor.Components.Enums.Size.Small)));
            __builder.AddComponentParameter(3, "DisplayType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>>(new System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>(DorvoVan.UI.Common.Enums.DisplayType.Info)));
            __builder.AddComponentParameter(4, "Class", "shrink-0");
            __builder.AddComponentParameter(5, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(OpenFileImportModal))));
            __builder.AddAttribute(6, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(7, "\n        Import File\n    ");
            }
            ));
            __builder.CloseComponent();
        }
        // Either the action menu or the connect button renders, never both. When the menu is
        // hidden and the platform has no automatic import method, nothing renders after the file
        // button.
        if (ShowActionMenu)
        {
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Menu.Menu>(8);
            __builder.AddComponentParameter(9, "Class", "min-w-0");
            __builder.AddComponentParameter(10, "MenuWrapperOffsetClass", "mb-4 ml-4");
            // The expander is the menu's trigger button. It toggles the menu through the captured
            // reference and picks its chevron from the menu's current Expanded state.
            __builder.AddAttribute(11, "Expander", (Microsoft.AspNetCore.Components.RenderFragment<System.Boolean>)(context => __builder2 =>
            {
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Buttons.Button>(12);
                __builder2.AddComponentParameter(13, "PrefixIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.IconType>>(new System.Nullable<DorvoVan.UI.Common.Enums.IconType>(DorvoVan.UI.Common.Enums.IconType.Connection)));
                __builder2.AddComponentParameter(14, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Blazor.Components.Enums.Size>>(new System.Nullable<DorvoVan.UI.Blazor.Components.Enums.Size>(DorvoVan.UI.Blazor.Components.Enums.Size.Small)));
                __builder2.AddComponentParameter(15, "DisplayType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>>(new System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>(DorvoVan.UI.Common.Enums.DisplayType.Info)));
                __builder2.AddComponentParameter(16, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(_menu.ToggleExpand))));
                __builder2.AddComponentParameter(17, "Class", "w-full");
                __builder2.AddComponentParameter(18, "SuffixIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.IconType>>(new System.Nullable<DorvoVan.UI.Common.Enums.IconType>(_menu.Expanded ? DorvoVan.UI.Common.Enums.IconType.ChevronUp : DorvoVan.UI.Common.Enums.IconType.ChevronDown)));
                __builder2.AddAttribute(19, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenElement(20, "div");
                    // Truncation keeps a long label, such as an address or wallet count, inside
                    // the min-w-0 menu instead of widening it.
                    __builder3.AddAttribute(21, "class", "truncate");
                    __builder3.AddContent(22, ConnectedMenuButtonText);
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(23, "Items", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // Child accounts get a list headed Blockchains, with one item per child id showing
                // that account's platform icon and shortened address. Clicking an item copies that
                // child's address.
                if (Account.ChildAccountIds.Count > 0)
                {
                    __builder2.OpenElement(24, "div");
                    __builder2.AddAttribute(25, "class", "text-base font-normal py-1");
                    __builder2.AddMarkupContent(26, "<div class=\"pl-4\">Blockchains:</div>\n                    ");
                    __builder2.OpenElement(27, "div");
                    __builder2.AddAttribute(28, "class", "flex flex-col gap-y-3 mt-2");
                    foreach (var childAccountId in Account.ChildAccountIds)
                    {
                        // Declared inside the loop, so each item's click lambda captures its own
                        // child's address rather than a shared variable.
                        var address = GetWalletAddressForAccount(childAccountId);
                        __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Menu.MenuItem>(29);
                        __builder2.AddComponentParameter(30, "IconUrl", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(StateUtils.GetPlatformForAccount(childAccountId)?.IconUrl));
                        __builder2.AddComponentParameter(31, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(() => CopyAddressToClipboard(address)))));
                        __builder2.AddAttribute(32, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                        {
                            __builder3.AddContent(33, GetShortenedAddress(address));
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(34, "\n                <div class=\"border-b\"></div>");
                }
                // The Sync item appears in every rendered menu, whatever the platform type.
                __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Menu.MenuItem>(35);
                __builder2.AddComponentParameter(36, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.IconType>>(new System.Nullable<DorvoVan.UI.Common.Enums.IconType>(DorvoVan.UI.Common.Enums.IconType.Sync)));
                __builder2.AddComponentParameter(37, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(Sync))));
                __builder2.AddAttribute(38, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(39, SyncItemText);
                }
                ));
                __builder2.CloseComponent();
                // The copy item uses this account's own address and appears only when that address
                // is non-empty at render time; the null-forgiving Address inside the lambda relies
                // on this check.
                if (!string.IsNullOrEmpty(Address))
                {
                    __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Menu.MenuItem>(40);
                    __builder2.AddComponentParameter(41, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.IconType>>(new System.Nullable<DorvoVan.UI.Common.Enums.IconType>(DorvoVan.UI.Common.Enums.IconType.Copy)));
                    __builder2.AddComponentParameter(42, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(() => CopyAddressToClipboard(Address!)))));
                    __builder2.AddAttribute(43, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.AddContent(44, "Copy Wallet Address");
                    }
                    ));
                    __builder2.CloseComponent();
                }
                // Blockchain accounts get no Disconnect item; every other platform type that
                // reaches the menu does.
                if (Platform.Type != DorvoVan.UI.State.Features.Global.Platforms.Enums.PlatformType.Blockchain)
                {
                    __builder2.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Menu.MenuItem>(45);
                    __builder2.AddComponentParameter(46, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.IconType>>(new System.Nullable<DorvoVan.UI.Common.Enums.IconType>(DorvoVan.UI.Common.Enums.IconType.Remove)));
                    __builder2.AddComponentParameter(47, "DisplayType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>>(new System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>(DorvoVan.UI.Common.Enums.DisplayType.Error)));
                    __builder2.AddComponentParameter(48, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(Disconnect))));
                    __builder2.AddAttribute(49, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.AddContent(50, "Disconnect");
                    }
                    ));
                    __builder2.CloseComponent();
                }
            }
            ));
            // Stores the Menu instance in _menu once it exists, so the expander and the copy
            // handler can call into it.
            __builder.AddComponentReferenceCapture(51, (__value) =>
            {
                _menu = (DorvoVan.UI.Blazor.Components.Common.Menu.Menu)__value;
            }
            );
            __builder.CloseComponent();
        }
        else if (Platform.AutomaticImportMethodTypes.Any())
        {
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Buttons.Button>(52);
            __builder.AddComponentParameter(53, "DisplayType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>>(new System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>(DorvoVan.UI.Common.Enums.DisplayType.Default)));
            __builder.AddComponentParameter(54, "PrefixIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.IconType>>(new System.Nullable<DorvoVan.UI.Common.Enums.IconType>(DorvoVan.UI.Common.Enums.IconType.Connection)));
            __builder.AddComponentParameter(55, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Blazor.Components.Enums.Size>>(new System.Nullable<DorvoVan.UI.Blazor.Components.Enums.Size>(DorvoVan.UI.Blazor.Components.Enums.Size.Small)));
            __builder.AddComponentParameter(56, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Func<System.Threading.Tasks.Task>(Connect))));
            __builder.AddAttribute(57, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(58, ButtonText);
            }
            ));
            __builder.CloseComponent();
        }
    }
    #pragma warning restore 1998
}
