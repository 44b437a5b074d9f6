/*
 * On first render, picks the account that the import page works on and passes the choice to
 * ImportService.SelectAccount. A parseable AccountId parameter that matches a loaded account other
 * than the current selection is selected, and the query string is then cleared through JavaScript.
 * If AccountId does not parse and nothing valid is selected, a fallback is chosen: the first
 * account of the partner's platform when that platform has accounts, otherwise the first account
 * of the first platform in AccountsByPlatformMap.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;

public partial class QueryParamsAuthorization : StatefulComponent
{
    [Inject] public IStateLoader<AccountsState> AccountsState { get; set; } = null!;
    [Inject] public IState<ImportState> ImportState { get; set; } = null!;
    [Inject] public IJSRuntime JsRuntime { get; set; } = null!;
    [Inject] public IPartnerStrategy PartnerStrategy { get; set; } = null!;
    [Inject] public IImportService ImportService { get; set; } = null!;

    [Parameter] public string? AccountId { get; set; }
    [Parameter] public string? Partner { get; set; }

    /// <summary>
    /// Null both when no id is selected and when the selected id is not among the loaded accounts.
    /// </summary>
    private Account? SelectedAccount => ImportState.Value.SelectedAccountId.HasValue
        && AccountsState.Value.Accounts.ContainsKey(ImportState.Value.SelectedAccountId.Value)
        ? AccountsState.Value.Accounts[ImportState.Value.SelectedAccountId.Value]
        : null;

    /// <summary>
    /// Resolved again from the Partner parameter on every access.
    /// </summary>
    private IPartnerProvider PartnerProvider => PartnerStrategy.Resolve(Partner);

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // An id that parses but is unknown or already selected does nothing: no fallback is
            // chosen and the query string is left in place.
            if (Guid.TryParse(AccountId, out Guid accountId))
            {
                if (AccountsState.Value.Accounts.ContainsKey(accountId)
                    && ImportState.Value.SelectedAccountId != accountId)
                {
                    ImportService.SelectAccount(accountId);
                    await ClearQueryParams();
                }
            }
            else if (SelectedAccount == null && AccountsState.Value.AccountsByPlatformMap.Count > 0)
            {
                // The null-forgiving operator relies on HasPartnerAccounts having just seen a
                // non-null id. The Count > 0 check above guarantees that the map has a first key.
                int platformId = HasPartnerAccounts() ? PartnerProvider.PartnerPlatformId()!.Value : AccountsState.Value.AccountsByPlatformMap.First().Key;
                ImportService.SelectAccount(AccountsState.Value.AccountsByPlatformMap[platformId].First().Id);
            }
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    private bool HasPartnerAccounts()
    {
        int? partnerPlatformId = PartnerProvider.PartnerPlatformId();

        return partnerPlatformId != null && AccountsState.Value.AccountsByPlatformMap.ContainsKey(partnerPlatformId.Value);
    }

    /// <summary>
    /// A JavaScript failure is logged as a warning instead of failing the render. Exceptions other
    /// than JSException still propagate.
    /// </summary>
    private async Task ClearQueryParams()
    {
        try
        {
            await JsRuntime.InvokeVoidAsync("clearQueryParams");
        }
        catch (JSException e)
        {
            Logger.LogWarning("Javascript Error {Message}", e.Message);
        }
    }
}
