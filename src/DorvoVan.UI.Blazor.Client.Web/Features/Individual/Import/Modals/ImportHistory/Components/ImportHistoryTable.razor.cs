/*
 * Shows the import history of an account together with its associated accounts, and lets the user
 * delete an entry after confirming in a prompt. On initialisation it dispatches one load request
 * for each associated account that has a last import token. The ImportHistory property then merges
 * whatever the import state holds for every associated account into one sorted set. Deleting is a
 * two-step flow: HandleOpenDeletePrompt stores the chosen entry and shows the prompt, and
 * HandleDeleteImportHistory dispatches the delete request and hides it again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Fluxor;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Services;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.DeleteImportHistory;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.LoadImportHistory;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ImportHistory.Components;

public partial class ImportHistoryTable : StatefulComponent
{
    [Inject] 
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public IState<AccountsState> AccountsState { get; set; } = null!;
    [Inject]
    public IState<ImportState> ImportState { get; set; } = null!;
    [Inject]
    public IState<DorvoVan.UI.State.Features.Individual.Core.Store.IndividualState> IndividualState { get; set; } = null!;
    [Inject]
    public IStateUtils StateUtils { get; set; } = null!;

    /// <summary>
    /// Key for all lookups below; the associated-account queries are made relative to this id.
    /// </summary>
    [Parameter]
    public Guid AccountId { get; set; }
    private DorvoVan.UI.State.Features.Individual.Accounts.Core.Models.Account? Account =>
        AccountsState.Value.Accounts.GetValueOrDefault(AccountId);

    /// <summary>
    /// Only accounts that have imported before get a load request in OnInitialized, so this list
    /// decides what gets loaded.
    /// </summary>
    private List<DorvoVan.UI.State.Features.Individual.Accounts.Core.Models.Account> AssociatedAccountsWithLastImport =>
        AccountsState.Value.GetAssociatedAccounts(AccountId).Where(x => x.LastImportToken != null).ToList();

    /// <summary>
    /// True on an empty list, because All returns true when there are no elements. An account whose
    /// history entry is missing or still loading makes it false.
    /// </summary>
    private bool AllAccountsLoaded => AssociatedAccountsWithLastImport.All(x => ImportState.Value.ImportHistory.ContainsKey(x.Id) && ImportState.Value.ImportHistory[x.Id].LoadingValue == DorvoVan.UI.State.Infrastructure.Loading.Models.LoadingValue.Loaded);

    /// <summary>
    /// Rebuilt on every read from current state, so it reflects load and delete results once the
    /// store has been updated.
    /// </summary>
    private ImmutableSortedSet<DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory> ImportHistory
    {
        get
        {
            // Uses every associated id, not only those with a last import token, so history
            // already held in state for other accounts is included too.
            var associatedIds = AccountsState.Value.GetAssociatedAccountIds(AccountId);
            var importHistoryList = new List<DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory>();
            foreach (var accountId in associatedIds)
            {
                if (ImportState.Value.ImportHistory.TryGetValue(accountId, out var importHistoryState))
                {
                    // A history entry whose value is still null adds nothing instead of throwing.
                    importHistoryList.AddRange(importHistoryState.Value?.ToList() ?? new List<DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory>());
                }
            }

            // Sorted by the default comparer of the model, and entries that compare equal are kept
            // once.
            return importHistoryList.ToImmutableSortedSet();
        }
    }

    private const string TableHeaderCellClasses = "font-medium bg-white";

    /// <summary>
    /// Shortens a credential token for display, for example a 42-character value becomes its first
    /// 6 characters, "...", and its last 4, giving 13 characters. Falls back to "Blockchain Import"
    /// when the account has no credentials or no tokens.
    /// </summary>
    private string? GetShortenedAddress(Guid accountId)
    {
        var address =  AccountsState.Value.CredentialsByAccount.ContainsKey(accountId) ? AccountsState.Value.CredentialsByAccount[accountId].Value?.CredentialTokens
            .FirstOrDefault()?.Value : null;
        
        if (address != null)
        {
            // Values of 16 characters or fewer are shown unchanged, since the shortened form would
            // be 13 characters anyway.
            if (address.Length <= 16) return address;
            var firstPart = address.Substring(0, 6);
            var ellipsis = "...";
            var lastPart = address[^4..];
            
            return firstPart + ellipsis + lastPart;
        }
        return "Blockchain Import";
    }

    /// <summary>
    /// Together with _selectedImportHistory, holds the prompt state; the two are set and cleared
    /// together.
    /// </summary>
    private bool _showDeletePrompt = false;
    private DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory? _selectedImportHistory;

    private void HandleOpenDeletePrompt(DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory importHistory)
    {
        _selectedImportHistory = importHistory;
        _showDeletePrompt = true;
    }

    private void HandleCancelDeletePrompt()
    {
        _showDeletePrompt = false;
        _selectedImportHistory = null;
    }

    private void HandleDeleteImportHistory(DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory importHistory)
    {
        Dispatcher.Dispatch(new DeleteImportHistoryRequestAction()
            {Id = importHistory.Id, AccountId = importHistory.AccountId});
        // Clears the selection and hides the prompt right after dispatching, without waiting for
        // the delete to finish.
        HandleCancelDeletePrompt();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        foreach (var associatedAccount in AssociatedAccountsWithLastImport)
        {
            // One request per account, each carrying the individual id from the individual state
            // along with the account id.
            Dispatcher.Dispatch(new LoadImportHistoryRequestAction(IndividualState.Value.IndividualId)
                {AccountId = associatedAccount.Id});
        }
    }

    private string DeletePromptClasses => $"{ShowDeletePrompt} bg-white flex flex-grow items-center justify-center";

    /// <summary>
    /// Adds the 300 ms fade-in animation class plus "flex" while the prompt is open, otherwise
    /// "hidden".
    /// </summary>
    private string ShowDeletePrompt => _showDeletePrompt
        ? Attributes.FadeInAnimation[AnimationDuration.M300] + " flex"
        : @"hidden";

    // It will show this icon by default if its null for import type (duplicate imports from our import refactor)
    private DorvoVan.UI.Common.Enums.IconType ImportIconType(ImportMethodType? importMethodType) =>
        importMethodType switch
        {
            ImportMethodType.File => IconType.Csv,
            ImportMethodType.Blockchain => IconType.API,
            ImportMethodType.API => IconType.API,
            ImportMethodType.OAuth => IconType.API,
            _ => IconType.Csv,
        };
}
