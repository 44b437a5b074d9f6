/*
 * Backs an add-account form: it reads the accounts state loader and, for a platform id, derives
 * badge text counting the accounts already held for that platform.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Platforms.PlatformFilteringForm;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Platforms.PlatformPickerItem;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;
using System.Collections.Immutable;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.AddAccount;

public partial class AddAccountForm : StatefulComponent
{
    [Inject]
    private IStateLoader<AccountsState> AccountsState { get; set; }

    [Parameter]
    public EventCallback<ToggleEvent<int>> OnPlatformSelect { get; set; }
    private IImmutableDictionary<int, ImmutableSortedSet<Account>> AccountsByPlatformMap => AccountsState.Value.AccountsByPlatformMap;
    private bool AccountExists(int id)
    {
        return AccountsByPlatformMap.ContainsKey(id);
    }
    /// <summary>
    /// Text appears only when the id has a non-empty account set; three accounts give "+3", while a
    /// missing key or an empty set yields null.
    /// </summary>
    private string? BadgeText(int id) => AccountExists(id) && AccountsByPlatformMap[id].Count > 0
        ? $"+{AccountsByPlatformMap[id].Count}"
        : null;
}
