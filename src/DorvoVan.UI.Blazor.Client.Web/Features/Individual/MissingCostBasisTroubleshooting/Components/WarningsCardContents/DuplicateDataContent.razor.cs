/*
 * Fills a warning card for duplicate imports. It casts the base Warning to the duplicate-data type
 * and maps each duplicate import to its platform account from the accounts state. GoToAccount
 * opens the import page for a selected account.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Warnings;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Services;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;

public partial class DuplicateDataContent : WarningCardContentBase
{
    [Inject]
    public NavigationManager Navigator { get; set; } = null!;

    [Inject]
    public IStateLoader<AccountsState> AccountsState { get; set; } = null!;

    [Inject]
    private IStateUtils StateUtils { get; set; } = null!;

    private DuplicateDataWarning? DuplicateDataWarning =>  Warning as DuplicateDataWarning;

    /// <summary>
    /// Requires Warning to be a DuplicateDataWarning, since the null-forgiving access throws
    /// otherwise; unknown account ids yield null entries in import order.
    /// </summary>
    private List<Account?> Accounts
        => DuplicateDataWarning!.DuplicateImports.Select(x => GetAccountByAccountId(x.PlatformAccountId)).ToList();

    private Account? GetAccountByAccountId(Guid accountId)
    {
        // Yields null for an id absent from the loaded accounts.
        return AccountsState.Value.Accounts.GetValueOrDefault(accountId);
    }
    private void GoToAccount(Guid accountId)
    {
        // Same import-page route as the other warning cards, with the account id as the query
        // value.
        Navigator.NavigateTo($"/individual/import?accountId={accountId}");
    }
}
