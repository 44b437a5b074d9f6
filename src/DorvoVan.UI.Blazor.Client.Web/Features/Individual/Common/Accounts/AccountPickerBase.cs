/*
 * Builds the option list for account pickers from the Fluxor accounts and platforms state.
 * Top-level accounts are taken in sorted order, and when ShowChildAccounts is set, each one is
 * followed by its child accounts. Each account becomes a select option keyed by its position:
 * top-level accounts show their name, child accounts a shortened blockchain address, and each
 * option has its platform's icon. The search filter depends on this parent-then-children ordering.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Accounts;

/// <summary>
/// Abstract: subclasses do the rendering and use AccountOptions and
/// SearchIncludeChildAccountsFilter from here.
/// </summary>
public abstract class AccountPickerBase<T> : StatefulComponent
{
    [Inject]
    public required IState<AccountsState> AccountsState { get; set; }

    [Inject]
    public required IState<PlatformsState> PlatformsState { get; set; }

    [Parameter]
    public T SelectedAccount { get; set; } = default!;

    [Parameter]
    public EventCallback<T> SelectedAccountChanged { get; set; }

    [Parameter]
    public bool ShowChildAccounts { get; set; }

    /// <summary>
    /// Keeps matching options plus every option whose parent is the last matching top-level
    /// account. Relies on children following their parent in the input order, as GetAccounts builds
    /// it. A child that both matches and belongs to a matched parent is added once.
    /// </summary>
    protected ICollection<KeyValuePair<int, SelectOptionValue<Guid, Account>>>
        SearchIncludeChildAccountsFilter(
            IDictionary<int, SelectOptionValue<Guid, Account>> arg,
            string searchTerm)
    {
        var filteredOptions = new List<KeyValuePair<int, SelectOptionValue<Guid, Account>>>();

        // No top-level account has matched yet.
        var currentParentId = Guid.Empty;

        foreach (var selectOptionValue in arg)
        {
            // Upper-casing both sides makes the match case-insensitive, e.g. "alp" matches "My
            // Alpha Account"; an empty search term matches every option.
            var matches = selectOptionValue.Value.DisplayValue.ToUpper().Contains(searchTerm.ToUpper());

            if (matches)
            {
                filteredOptions.Add(selectOptionValue);
            }

            // Options with null Data also count as top level here, since the null-conditional
            // yields null.
            if (matches && selectOptionValue.Value.Data?.ParentAccountId == null)
            {
                currentParentId = selectOptionValue.Value.Value;
            }

            // Example: options 0 "Alpha" (top level), 1 a child of Alpha, 2 "Beta" (top level),
            // and search "alp". Option 0 matches and becomes the current parent; option 1 does not
            // match, but its parent is Alpha, so it is added; option 2 has no parent, so it is
            // skipped. The result is options 0 and 1.
            if (!matches && selectOptionValue.Value.Data?.ParentAccountId == currentParentId)
            {
                filteredOptions.Add(selectOptionValue);
            }
        }

        return filteredOptions;
    }

    protected SelectOptionValue<Guid, Account> GetSelectOptionValue(Account account)
    {
        // A platform missing from state gives null, which leaves ImageUrl null.
        var platform = PlatformsState.Value.Platforms.GetValueOrDefault(account.PlatformId);

        // Child accounts are labeled by wallet address, not by name; an account without a stored
        // address gets an empty label.
        var displayValue = account.ParentAccountId == null ? account.Name : GetShortenedAddress(GetWalletAddressForAccount(account.Id));

        return new SelectOptionValue<Guid, Account>
        {
            DisplayValue = displayValue,
            ImageUrl = platform?.IconUrl,
            Value = account.Id,
            Data = account
        };
    }

    /// <summary>
    /// Keys are zero-based positions in GetAccounts order, so the dictionary keeps parents ahead of
    /// their children. Each read rebuilds the whole dictionary.
    /// </summary>
    protected Dictionary<int, SelectOptionValue<Guid, Account>> AccountOptions =>
        GetAccounts()
            .Select((o, i) => new { key = i, option = GetSelectOptionValue(o) })
            .ToDictionary(o => o.key, o => o.option);

    private IEnumerable<Account> GetAccounts()
    {
        var mainAccounts = AccountsState.Value.SortedAccounts.ToList();

        if (!ShowChildAccounts)
        {
            return mainAccounts;
        }

        var childAccounts = new List<Account>();

        foreach (var mainAccount in mainAccounts)
        {
            childAccounts.Add(mainAccount);
            // Child ids that are not in the Accounts dictionary are skipped; the ContainsKey check
            // keeps the indexer from throwing.
            var subAccounts = mainAccount.ChildAccountIds
                .Where(x => AccountsState.Value.Accounts.ContainsKey(x))
                .Select(x => AccountsState.Value.Accounts[x])
                .ToList();

            childAccounts.AddRange(subAccounts);
        }

        return childAccounts;
    }

    /// <summary>
    /// Addresses longer than 16 characters keep their first six and last four characters, e.g.
    /// "0xAbCdEf0123456789" (18 chars) becomes "0xAbCd...6789"; shorter ones are returned unchanged
    /// and null becomes empty.
    /// </summary>
    private static string GetShortenedAddress(string? address)
    {
        return address == null
            ? string.Empty
            : address.Length > 16 ? $"{address[..6]}{"..."}{address[^4..]}" : address;
    }

    private string? GetWalletAddressForAccount(Guid accountId)
    {
        // Returns null when there is no entry for the account or the entry is null.
        if (!AccountsState.Value.CredentialsByAccount.TryGetValue(accountId, out var account) || account == null)
        {
            return null;
        }

        // The entry wraps the credentials in its Value, which can itself be null.
        var credentials = account.Value;

        // Picks the first token whose key equals the description string of the BlockchainAddress
        // key; with no such token the result is null.
        return credentials?.CredentialTokens.FirstOrDefault(token => token.Key == CredentialTokenKeys.BlockchainAddress.ToDescriptionString())?.Value;
    }
}
