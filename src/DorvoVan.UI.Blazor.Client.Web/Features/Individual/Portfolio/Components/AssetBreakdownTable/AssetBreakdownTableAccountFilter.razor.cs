/*
 * Shows the account selector above the asset breakdown table. Its option list is rebuilt from the
 * sorted accounts each time it is read, with an "All Accounts" entry first and each account's icon
 * looked up from the platforms state. Picking a different account dispatches SelectAccountAction,
 * and the portfolio state's SelectedAccountId is what the choice is compared against. Adding an
 * account opens the import service's modal and then navigates to the import page.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Actions.SelectAccount;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.AssetBreakdownTable;

public partial class AssetBreakdownTableAccountFilter : StatefulComponent
{
    [Inject] public required IStateLoader<PlatformsState> PlatformsState { get; set; }
    [Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IImportService ImportService { get; set; }
    [Inject] public required IStateLoader<PortfolioState> PortfolioState { get; set; }

    private FormModel _formModel = new();

    /// <summary>
    /// A single static instance serves as the first option in every component. Its value is the
    /// AllAccountsOption id rather than a real account id.
    /// </summary>
    private static readonly SelectOptionValue<Guid, SelectOptionData> _defaultOptionValue = new()
    {
        DisplayValue = "All Accounts",
        Value = AssetHoldings.AllAccountsOption,
        Type = SelectOptionType.Default
    };

    private Guid SelectedAccountId =>
        PortfolioState.Value.AssetHoldings.SelectedAccountId;

    /// <summary>
    /// Collects the distinct icon URLs of all account options, leaving out accounts with no icon.
    /// </summary>
    private ISet<string> SelectAllDisplayIcons =>
        AccountOptions.Values
            .Where(o => o.ImageUrl is not null)
            .Select(o => o.ImageUrl)
            .ToHashSet();

    /// <summary>
    /// Prepending null makes index 0 the default option, so accounts take keys 1 to n in sorted
    /// order, and two accounts give keys 0, 1 and 2. The null-forgiving call is never reached for
    /// index 0.
    /// </summary>
    private Dictionary<int, SelectOptionValue<Guid, SelectOptionData>> AccountOptions =>
        AccountsState.Value.SortedAccounts
            .Prepend(null)
            .Select((account, index) => new
            {
                key = index,
                value = index == 0 ? _defaultOptionValue : GetSelectOptionValue(account!)
            })
            .ToDictionary(o => o.key, o => o.value);

    private async Task AddNewAccount()
    {
        await ImportService.OpenAddAccountModal(navigateToImportPage: true);
    }

    private SelectOptionValue<Guid, SelectOptionData> GetSelectOptionValue(Account account)
    {
        // An account whose platform is not loaded gets a null icon instead of throwing.
        var platform = PlatformsState.Value.Platforms.ContainsKey(account.PlatformId)
            ? PlatformsState.Value.Platforms[account.PlatformId]
            : null;

        return new SelectOptionValue<Guid, SelectOptionData>
        {
            DisplayValue = account.Name,
            ImageUrl = platform?.IconUrl,
            Value = account.Id
        };
    }

    private void HandleAccountValueChanged(Guid value)
    {
        // Re-picking the current account dispatches nothing.
        if (SelectedAccountId == value)
        {
            return;
        }
        Dispatcher.Dispatch(new SelectAccountAction
        {
            PlatformAccountId = value
        });
    }

    private class FormModel
    {
    }
}
