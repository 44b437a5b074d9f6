/*
 * Renders a side pane that lists the user's top-level accounts, grouped by platform, with a loader
 * while accounts load, a search box, a Sync All button, an add-account footer and two import
 * popups. Every value it shows comes from injected Fluxor state and loaders and is recomputed on
 * each render through computed properties. The only local state is the search text in a form
 * model. That model and its EditContext are created in OnInitializedAsync before the first await,
 * so they exist by the first render. Selecting an account through SelectAccountAction clears the
 * search and, if a search was active, scrolls the chosen account into view.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportStatus;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Models;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.StartSyncAll;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Services;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.PlatformAccountPane;

public class PlatformAccountPane : StatefulComponent
{
    /// <summary>
    /// The Sync All button is offered only when the count of sync-capable accounts is between 1 and
    /// this limit, inclusive.
    /// </summary>
    private const int MAX_AUTO_SYNC_LIMIT = 50;

    /// <summary>
    /// Wraps _form for the EditForm. Both are assigned in OnInitializedAsync before anything reads
    /// them.
    /// </summary>
    private EditContext _context = null!;

    private FormModel _form = null!;

    [Inject]
    public required IJSRuntimeService JsRuntime
    {
        get;
        set;
    }

    [Inject]
    public required IStateLoader<PlatformsState> PlatformState
    {
        get;
        set;
    }

    [Inject]
    public required IStateLoader<AccountsState> AccountsState
    {
        get;
        set;
    }

    [Inject]
    public required IImportService ImportService
    {
        get;
        set;
    }

    [Inject]
    public required IImportUtils ImportUtils
    {
        get;
        set;
    }

    [Inject]
    public required IDispatcher Dispatcher
    {
        get;
        set;
    }

    [Inject]
    public required IState<ImportTokenState> ImportTokenState
    {
        get;
        set;
    }

    [Parameter]
    public Account? SelectedAccount
    {
        get;
        set;
    }
    
    /// <summary>
    /// Keeps only accounts with no parent whose name contains the search text, ignoring case, and
    /// groups them by platform into sorted sets. A null name is treated as empty, so it matches
    /// only an empty search. The whole dictionary is rebuilt on every access, and the render loop
    /// reads it once for its keys and once per platform.
    /// </summary>
    private IImmutableDictionary<int, ImmutableSortedSet<Account>> AccountsByPlatform => AccountsState.Value.Accounts.Values
        .Where(a => a.ParentAccountId is null)
        .Where(x => (x.Name ?? string.Empty).Contains(_form.Search, StringComparison.InvariantCultureIgnoreCase))
        .GroupBy(o => o.PlatformId)
        .ToImmutableDictionary(o => o.Key, o => o.ToImmutableSortedSet());

    private bool SyncAllInProgress => ImportTokenState.Value.SyncAllInitiated;

    /// <summary>
    /// Sync All is disabled while a sync-all is running or while any import token is still active.
    /// </summary>
    private bool SyncAllDisabled => SyncAllInProgress || ImportTokenState.Value.ActiveImportTokens.Any();

    /// <summary>
    /// Unlike AccountsByPlatform, this counts every account, child accounts included, and ignores
    /// the search. The platform lookup yields null for a platform missing from state, and
    /// ImportUtils.SyncAvailable decides those cases too.
    /// </summary>
    private int AvailableAutoSyncCount => AccountsState.Value.Accounts.Values.Count(a =>
    {
        var platform = PlatformState.Value.Platforms.GetValueOrDefault(a.PlatformId);

        return ImportUtils.SyncAvailable(platform);
    });

    /// <summary>
    /// For example, 0 hides the button, 50 shows it and 51 hides it.
    /// </summary>
    private bool SyncAllAvailable => AvailableAutoSyncCount is > 0 and <= MAX_AUTO_SYNC_LIMIT;

    private string SyncAllText => SyncAllInProgress
        ? "Syncing..."
        : "Sync All";

    protected override async Task OnInitializedAsync()
    {
        _form = new FormModel();

        _context = new EditContext(_form);

        SubscribeToAction<SelectAccountAction>(Callback);

        await base.OnInitializedAsync();
    }

    /// <summary>
    /// resetSearch must be read before the search is cleared. A null Id only clears the search. A
    /// non-null Id with an empty search re-renders and stops there. A non-null Id with a search
    /// re-renders, waits for the unfiltered list to appear, then scrolls to the element whose id is
    /// the account id.
    /// </summary>
    private async void Callback(SelectAccountAction action)
    {
        var resetSearch = action.Id is not null && !string.IsNullOrEmpty(_form.Search);

        _form.Search = string.Empty;

        if (action.Id is null)
        {
            return;
        }

        // wait for filtered results to render
        StateHasChanged();

        if (!resetSearch)
            return;

        // wait for new results to render after search reset
        await Task.Delay(500);

        await JsRuntime.ScrollIntoView(action.Id.Value.ToString(), true);
    }

    /// <summary>
    /// Returns a closure over platformId, so each platform's action button creates an account on
    /// its own platform.
    /// </summary>
    private Action AddAdditionalAccount(int platformId)
    {
        return None;

        void None() => ImportService.CreateAccount(platformId);
    }

    /// <summary>
    /// Ignores clicks while a sync-all is already in progress, even if the button has not yet
    /// re-rendered as disabled.
    /// </summary>
    private void SyncAll()
    {
        if (SyncAllInProgress)
            return;

        // Sends every account, including child accounts and those hidden by the search filter.
        Dispatcher.Dispatch(new StartSyncAllActionRequest(AccountsState.Value.Accounts.Values));
    }

    /// <summary>
    /// The sequence numbers are fixed constants that Blazor uses to diff renders, so each call site
    /// keeps its own number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "hidden md:flex md:flex-col md:w-64 lg:flex-shrink-0 lg:w-72 border-r");

        // The loader replaces the whole list until the accounts state reports Loaded.
        if (AccountsState.Value.LoadingValue != LoadingValue.Loaded)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "flex flex-grow items-center justify-center");
            builder.OpenComponent<VerticalLoader>(4);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            // Emptiness is judged on the unfiltered map. A search that matches nothing leaves an
            // empty list instead of showing the empty-state message.
            if (AccountsState.Value.AccountsByPlatformMap.Any())
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "flex items-center border-b");
                builder.AddMarkupContent(7, "<div class=\"flex-none px-8 py-6 text-xl font-semibold text-gray-950\">Your Accounts</div>");

                if (SyncAllAvailable)
                {
                    builder.OpenComponent<Button>(8);
                    builder.AddComponentParameter(9, "PrefixIcon", (IconType?)IconType.Refresh);
                    builder.AddComponentParameter(10, "AnimateIcon", SyncAllInProgress);
                    builder.AddComponentParameter(11, "Size", (Size?)Size.Small);
                    builder.AddComponentParameter(12, "DisplayType", (DisplayType?)DisplayType.Secondary);
                    builder.AddComponentParameter(13, "Disabled", SyncAllDisabled);
                    builder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SyncAll));
                    builder.AddAttribute(15, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenElement(16, "span");
                        content.AddAttribute(17, "class", "hidden lg:block");
                        content.AddContent(18, SyncAllText);
                        content.CloseElement();
                    }));
                    builder.CloseComponent();
                }

                builder.CloseElement();

                // The search box appears only when there are more than 9 accounts in total, child
                // accounts included.
                if (AccountsState.Value.Accounts.Count > 9)
                {
                    builder.OpenComponent<EditForm>(19);
                    builder.AddComponentParameter(20, "EditContext", _context);
                    builder.AddComponentParameter(21, "class", "px-6");
                    builder.AddAttribute(22, "ChildContent", (RenderFragment<EditContext>)(editContext => content =>
                    {
                        // The same expression serves as both For and ValueExpression, binding the
                        // input to _form.Search.
                        Expression<Func<string>> searchExpression = () => _form.Search;

                        content.OpenComponent<Input>(23);
                        content.AddComponentParameter(24, "Icon", (IconType?)IconType.Search);
                        content.AddComponentParameter(25, "Placeholder", "Search...");
                        content.AddComponentParameter(26, "For", searchExpression);
                        content.AddComponentParameter(27, "ButtonText", "Clear");
                        // Clearing and typing both write straight to _form.Search. The event
                        // callback then re-renders, which recomputes the filtered groups.
                        content.AddComponentParameter(28, "ButtonOnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _form.Search = string.Empty));
                        content.AddComponentParameter(29, "Value", _form.Search);
                        content.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _form.Search = value));
                        content.AddComponentParameter(31, "ValueExpression", searchExpression);
                        content.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "flex-auto divide-y divide-gray-200 overflow-y-auto");

                foreach (var platformId in AccountsByPlatform.Keys)
                {
                    // The platform is null when it is missing from platform state. Tabs and the
                    // action then receive null, and the action's Name becomes null.
                    var platform = PlatformState.Value.Platforms.GetValueOrDefault(platformId);

                    // Accounts with a Created value sort first, because true sorts before false
                    // when descending, and are then ordered oldest first. Accounts without Created
                    // come last. Example: Mar, null, Jan becomes Jan, Mar, null.
                    var accounts = AccountsByPlatform[platformId]
                        .OrderByDescending(o => o.Created.HasValue)
                        .ThenBy(o => o.Created)
                        .ToImmutableList();

                    builder.OpenElement(34, "div");
                    builder.AddAttribute(35, "class", "px-6 py-1.5");
                    // Keying by platform id keeps each group's DOM and child components matched
                    // when the search adds or removes groups.
                    builder.SetKey(platformId);

                    foreach (var account in accounts)
                    {
                        builder.OpenElement(36, "div");
                        // The account itself is the key, so key stability depends on how Account
                        // defines equality.
                        builder.SetKey(account);

                        // An account that is still loading shows a placeholder tab instead of its
                        // data.
                        if (account.LoadingValue == LoadingValue.Loaded)
                        {
                            var selected = account.Id == SelectedAccount?.Id;

                            builder.OpenComponent<PlatformAccountTab>(37);
                            builder.AddComponentParameter(38, "Selected", selected);
                            builder.AddComponentParameter(39, "Account", account);
                            builder.AddComponentParameter(40, "Platform", platform);
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenComponent<PlatformAccountTabLoader>(41);
                            builder.CloseComponent();
                        }

                        builder.CloseElement();
                    }

                    // The add-another-account action appears only under the platform group that
                    // contains the selected account.
                    if (accounts.Any(o => o.Id == SelectedAccount?.Id))
                    {
                        builder.OpenComponent<PlatformAccountTabAction>(42);
                        builder.AddComponentParameter(43, "Name", platform?.Name);
                        builder.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAdditionalAccount(platformId)));
                        builder.CloseComponent();
                    }

                    builder.CloseElement();
                }

                builder.CloseElement();
            }
            else
            {
                builder.OpenComponent<EmptyState>(45);
                builder.AddComponentParameter(46, "Message", "Please add an account...");
                builder.CloseComponent();
            }

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "flex-none border-t p-6");
            builder.OpenComponent<AddNewAccountButton>(49);
            builder.AddComponentParameter(50, "Size", (Size?)Size.Medium);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.AddMarkupContent(51, "\n\n");

        // Both popups render outside the pane. The status popup shows only while the overview is
        // hidden and import tokens are active, so the two are never visible together.
        builder.OpenComponent<ImportOverviewPopup>(52);
        builder.AddComponentParameter(53, "Visible", ImportTokenState.Value.ImportOverviewPopupVisible);
        builder.CloseComponent();
        builder.AddMarkupContent(54, "\n");

        builder.OpenComponent<ImportStatusPopup>(55);
        builder.AddComponentParameter(56, "Visible", !ImportTokenState.Value.ImportOverviewPopupVisible && ImportTokenState.Value.ActiveImportTokens.Any());
        builder.CloseComponent();
    }

    /// <summary>
    /// Holds the search text that EditForm binds to. It starts empty, so every top-level account
    /// matches at first.
    /// </summary>
    public class FormModel
    {
        public string Search { get; set; } = string.Empty;
    }
}
