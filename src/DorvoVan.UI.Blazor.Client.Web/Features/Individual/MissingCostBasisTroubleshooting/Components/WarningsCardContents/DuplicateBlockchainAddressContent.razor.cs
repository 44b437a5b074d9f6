/*
 * Fills a warning card for a blockchain address shared across platform accounts. It casts the base
 * Warning to that warning type and resolves the platform from the first listed account id. It also
 * resolves each listed account from the accounts state. GoToAccount then opens the import page for
 * a chosen account.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Warnings;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Services;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;

public partial class DuplicateBlockchainAddressContent : WarningCardContentBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    [Inject]
    public IStateLoader<AccountsState> AccountsState { get; set; } = null!;

    [Inject]
    private IStateUtils StateUtils { get; set; } = null!;

    private DuplicateBlockchainAddressWarning? DuplicateBlockchainAddressWarning =>
        Warning as DuplicateBlockchainAddressWarning;

    /// <summary>
    /// Only the first account id decides the platform; null when Warning is another type.
    /// </summary>
    private Platform? Platform => DuplicateBlockchainAddressWarning != null
        ? StateUtils.GetPlatformForAccount(
            DuplicateBlockchainAddressWarning.PlatformAccountIds.FirstOrDefault()
        )
        : null;

    /// <summary>
    /// Keeps the warning's id order, with a null entry for each id missing from the accounts state,
    /// and an empty list when Warning is another type.
    /// </summary>
    private List<Account?> Accounts
        => DuplicateBlockchainAddressWarning != null
            ? DuplicateBlockchainAddressWarning.PlatformAccountIds.Select(GetAccountByAccountId).ToList()
            : [];

    private Account? GetAccountByAccountId(Guid accountId)
    {
        // Returns null instead of throwing when the id is not in the loaded accounts.
        return AccountsState.Value.Accounts.GetValueOrDefault(accountId);
    }
    private void GoToAccount(Guid accountId)
    {
        // The account id goes into the import page's accountId query parameter.
        Navigator.NavigateTo($"/individual/import?accountId={accountId}");
    }
}
