/*
 * Renders one account row in the import pane: a platform icon, the account name, a status line and
 * a three-dot action menu. The render tree is built by hand, and the sequence numbers 0–63 are
 * spread over several helper methods. The status line and the menu read two sources: the loaded
 * `AccountsState` (credentials and the last import) and `ImportUtils` (the current import token).
 * Clicking the row selects the account. The menu items open the edit, history and delete modals,
 * or start a re-sync that branches on the platform's first automatic import method.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.PlatformAccountPane;

public class PlatformAccountTab : StatefulComponent
{
    /// <summary>
    /// Joined with `TransitionClass` and `SelectedClass` in `Classes` to form the row's class
    /// attribute.
    /// </summary>
    private const string CommonClass =
        "flex flex-row items-center py-2.5 pl-2 my-2.5 pr-2.5 w-full rounded space-x-2.5 cursor-pointer group hover:bg-primary-100";

    private const string TransitionClass = "transition duration-200";

    #region Injected Properties

    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }

    [Inject]
    public required IImportService ImportService { get; set; }

    [Inject]
    public required IImportUtils ImportUtils { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    #endregion

    [Parameter]
    public bool Selected { get; set; }

    [Parameter]
    public required Account Account { get; set; }

    [Parameter]
    public required Platform? Platform { get; set; }

    /// <summary>
    /// Gathers credential tokens from every account id returned for this account, then checks for
    /// the token key that the platform's first automatic import method needs. Partner needs no
    /// token and is always true. A null `Platform` makes the switch input null, which falls to the
    /// false arm.
    /// </summary>
    private bool HasAutomaticImportCredentials => AccountsState.Value
        .GetAssociatedAccountIds(Account.Id).Aggregate(new List<CredentialToken>(), (tokens, accountId) =>
        {
            // Only entries that have loaded with a non-null value add tokens. Entries that are
            // still loading or have no value are skipped, so the result can be false until the
            // credentials arrive.
            if (AccountsState.Value.CredentialsByAccount
                    .TryGetValue(accountId, out var credentialResource)
                && credentialResource.Value != null
                && credentialResource.LoadingValue == LoadingValue.Loaded)
            {
                tokens.AddRange(credentialResource.Value.CredentialTokens);
            }

            // `is var credential` binds the aggregated list inside the same expression, so the
            // switch below can test it without a separate statement.
            return tokens;
        }) is var credential && Platform?.AutomaticImportMethodTypes.FirstOrDefault() switch
        {
            ImportMethodType.Blockchain => credential.Any(x =>
                x.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString()),
            ImportMethodType.API => credential.Any(x =>
                x.Key == CredentialTokenKeys.ApiKey.ToDescriptionString()),
            ImportMethodType.OAuth => credential.Any(x =>
                x.Key == CredentialTokenKeys.OAuthAccessToken.ToDescriptionString()),
            ImportMethodType.Partner => true,
            _ => false
        };
    
    private ImportToken? LastImport => AccountsState.Value.GetLastImportTokenForAccount(Account.Id);

    /// <summary>
    /// Turns the token's `Updated` date into a relative label and returns an empty string when
    /// there is no token. For example, 0 days gives "Today", 1 gives "Yesterday", 31 gives "31 days
    /// ago", 45 gives 45/30 = 1 so "1 month ago", and 400 gives 400/365 = 1 so "1 year ago".
    /// </summary>
    private static string GetLastImportDateFormatted(ImportToken? importToken)
    {
        if (importToken == null)
        {
            return string.Empty;
        }

        // Both sides are cut to whole dates, so the time of day does not shift the count. A date
        // in the future gives a negative count, which falls into the "Today" arm.
        var today = DateTime.Now.Date;
        var lastImportDate = importToken.Updated.Date;
        var daysDifference = today - lastImportDate;
        
        var totalDays = (int) daysDifference.TotalDays;
        // Months use 30-day blocks, so from 32 to 364 days the label runs from "1 month ago" up to
        // "12 months ago" before switching to years at 365.
        var months = totalDays / 30;
        var years = totalDays / 365;

        var formattedElement = totalDays switch
        {
            < 1 => "Today",
            < 2 => "Yesterday",
            < 32 => $"{totalDays} days ago",
            < 365 => $"{months} {(months > 1 ? "months" : "month")} ago",
            _ => $"{years} {(years > 1 ? "years" : "year")} ago"
        };

        return formattedElement;
    }

    private ImportToken? Token => ImportUtils.GetTokenForAccount(Account.Id);

    /// <summary>
    /// Any token whose state is not `Inactive` counts as an import in progress. This swaps the
    /// status line for a loader and hides Re-Sync.
    /// </summary>
    private bool IsImporting => Token != null && Token?.State != ImportState.Inactive;

    private string Classes => $"{CommonClass} {TransitionClass} {SelectedClass}";

    /// <summary>
    /// When the row is not selected this is null, and string interpolation renders it as empty,
    /// leaving only a trailing space in `Classes`.
    /// </summary>
    private string SelectedClass => Selected ? "bg-primary-100" : null!;

    /// <summary>
    /// Assigned by the reference capture in `RenderMenu`. `RenderExpander` binds
    /// `_menuRef.ToggleExpand` as its click handler.
    /// </summary>
    private Menu _menuRef = null!;

    private void HandleSelect()
    {
        ImportService.SelectAccount(Account.Id);
    }

    private async Task EditAccount()
    {
        await ImportService.OpenEditAccountModal(Account.Id, Account.Name);
    }

    private async Task DeleteAccount()
    {
        await ImportService.OpenDeleteAccountModal(Account.Id);
    }

    /// <summary>
    /// Starts a re-sync based on the platform's first automatic import method. API and OAuth start
    /// at once when the account is authorized and otherwise request the authorization status. Any
    /// other value, including a null `Platform`, throws.
    /// </summary>
    private async Task StartSync()
    {
        switch (Platform?.AutomaticImportMethodTypes.FirstOrDefault())
        {
            case ImportMethodType.API:
                if (AccountsState.Value.GetAccountIsAuthorized(Account.Id))
                {
                    ImportUtils.StartApiImport(Account.Id);
                }
                else
                {
                    await ImportService.GetAuthorizationStatus(Account.Id, ImportMethodType.API);
                }

                break;
            case ImportMethodType.OAuth:
                if (AccountsState.Value.GetAccountIsAuthorized(Account.Id))
                {
                    ImportUtils.StartOAuthImport(Account.Id);
                }
                else
                {
                    await ImportService.GetAuthorizationStatus(Account.Id, ImportMethodType.OAuth);
                }

                break;
            case ImportMethodType.Partner:
                // The account is made the selected one in the store before the partner import
                // starts for the platform.
                Dispatcher.Dispatch(new SelectAccountAction {Id = Account.Id});
                if (Platform != null)
                {
                    await ImportUtils.StartPartnerImport(Platform.Id);
                }

                break;
            // This guarded case must come before the plain Blockchain case: an account with child
            // accounts opens the wallet modal instead of importing directly.
            case ImportMethodType.Blockchain when Account.ChildAccountIds.Any():
                await ImportService.OpenWalletImportModal(Account.Id);
                break;
            case ImportMethodType.Blockchain:
                ImportUtils.StartBlockchainImport(Account.Id);
                break;
            default:
                throw new InvalidOperationException(
                    $"Unsupported import method type: '{Platform?.AutomaticImportMethodTypes.FirstOrDefault()}'.");
        }
    }

    private async Task OpenImportHistory()
    {
        await ImportService.OpenImportHistoryModal(Account.Id);
    }

    /// <summary>
    /// Lays out the row as the icon, then the name and status, then a flex-grow spacer that pushes
    /// the menu to the right edge. Clicking anywhere on the row selects the account.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", Classes);
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSelect));
        builder.AddAttribute(3, "id", Account.Id);

        RenderPlatformIcon(builder);
        RenderAccountDetails(builder);

        builder.AddMarkupContent(28, "<div class=\"flex-grow\"></div>");

        RenderMenu(builder);

        builder.CloseElement();
    }

    private void RenderPlatformIcon(RenderTreeBuilder builder)
    {
        // The platform's image is used when it has an icon URL. Otherwise a bordered circle with a
        // wallet icon takes its place, and the early return keeps the two from both rendering.
        if (Platform?.IconUrl != null)
        {
            builder.OpenElement(4, "img");
            builder.AddAttribute(5, "class", "w-10 h-10 object-contain rounded-full");
            builder.AddAttribute(6, "src", Platform.IconUrl);
            builder.AddAttribute(7, "alt", Platform.Name);
            builder.CloseElement();
            return;
        }

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class",
            "flex items-center justify-center w-10 h-10 border border-gray-200 rounded-full");
        builder.OpenComponent<Icon>(10);
        builder.AddComponentParameter(11, "Type", IconType.Wallet);
        builder.AddComponentParameter(12, "Size", (Size?) Size.Large);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderAccountDetails(RenderTreeBuilder builder)
    {
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "flex flex-col text-lg font-medium text-gray-950 truncate");
        builder.AddContent(15, Account.Name);

        // While an import runs, the loader replaces the status line completely, so neither the
        // last-import date nor "Not Connected" appears.
        if (IsImporting)
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "flex items-center justify-start h-4.5");
            builder.OpenComponent<HorizontalLoader>(18);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "text-base font-normal text-gray-700");

            // A past import's age takes precedence. "Not Connected" appears only when there is no
            // past import, the credentials check fails and the platform lists at least one
            // automatic method. Otherwise the status div stays empty.
            if (LastImport != null)
            {
                builder.OpenComponent<Icon>(21);
                builder.AddComponentParameter(22, "Type", IconType.Refresh);
                builder.AddComponentParameter(23, "Class", "w-2.5 h-2.5 mr-1 mb-0.5");
                builder.CloseComponent();
                builder.AddMarkupContent(24, " ");
                builder.OpenElement(25, "span");
                builder.AddContent(26, GetLastImportDateFormatted(LastImport));
                builder.CloseElement();
            }
            else if (!HasAutomaticImportCredentials && Platform?.AutomaticImportMethodTypes.Any() == true)
            {
                builder.AddMarkupContent(27, "<span>Not Connected</span>");
            }

            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private void RenderMenu(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Menu>(29);
        builder.AddComponentParameter(30, "Origin", (Origin?) Origin.TopRight);
        builder.AddComponentParameter(31, "Width", "w-40");
        // The `bool` argument the Menu passes to its expander is discarded, so the same three-dot
        // button renders for either value.
        builder.AddAttribute(32, "Expander", (RenderFragment<bool>) (_ => RenderExpander));
        builder.AddAttribute(40, "Items", (RenderFragment) RenderMenuItems);
        builder.AddComponentReferenceCapture(63, menu => _menuRef = (Menu) menu);
        builder.CloseComponent();
    }

    private void RenderExpander(RenderTreeBuilder builder)
    {
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class",
            "text-gray-500 group-hover:text-primary-400 outline-none cursor-pointer transition duration-200");
        // Binding this handler dereferences `_menuRef`, so it depends on the capture in
        // `RenderMenu` having set it before this fragment renders.
        builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menuRef.ToggleExpand));
        // Stopping propagation keeps a click on the dots from also reaching the row's onclick and
        // selecting the account.
        builder.AddEventStopPropagationAttribute(36, "onclick", true);
        builder.OpenComponent<Icon>(37);
        builder.AddComponentParameter(38, "Type", IconType.DotsVertical);
        builder.AddComponentParameter(39, "Size", (Size?) Size.Medium);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderMenuItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MenuItem>(41);
        builder.AddComponentParameter(42, "Icon", (IconType?) IconType.Edit);
        builder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, EditAccount));
        builder.AddAttribute(44, "ChildContent", (RenderFragment) (content => content.AddContent(45, "Edit Name")));
        builder.CloseComponent();

        // Re-Sync is offered only when usable credentials are loaded and no import is running,
        // which matches the cases that `StartSync` handles.
        if (HasAutomaticImportCredentials && !IsImporting)
        {
            builder.OpenComponent<MenuItem>(46);
            builder.AddComponentParameter(47, "Icon", (IconType?) IconType.Refresh);
            builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartSync));
            builder.AddAttribute(49, "ChildContent", (RenderFragment) (content => content.AddContent(50, "Re-Sync")));
            builder.CloseComponent();
        }

        builder.OpenComponent<MenuItem>(51);
        builder.AddComponentParameter(52, "Icon", (IconType?) IconType.History);
        builder.AddComponentParameter(53, "OnClick",
            EventCallback.Factory.Create<MouseEventArgs>(this, OpenImportHistory));
        builder.AddAttribute(54, "ChildContent",
            (RenderFragment) (content => content.AddContent(55, "Imports History")));
        builder.CloseComponent();

        builder.AddMarkupContent(56, " ");

        builder.OpenComponent<MenuItem>(57);
        builder.AddComponentParameter(58, "Icon", (IconType?) IconType.Trash);
        // The delete item uses the Danger display type to set it apart from the other actions.
        builder.AddComponentParameter(59, "DisplayType", (DisplayType?) DisplayType.Danger);
        builder.AddComponentParameter(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteAccount));
        builder.AddAttribute(61, "ChildContent", (RenderFragment) (content => content.AddContent(62, "Delete")));
        builder.CloseComponent();
    }
}
