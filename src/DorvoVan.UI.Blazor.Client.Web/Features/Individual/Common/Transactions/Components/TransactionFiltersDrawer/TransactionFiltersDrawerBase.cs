/*
 * Backs a transaction-filter drawer. Each UI handler turns one user change into filter items, and
 * the private SetQueryAction overloads fold those items into the derived class's
 * TransactionFilters through record `with` copies. The result then goes, with the current sort
 * direction, to the abstract SetQueryAction. The read-only Selected* and flag properties read the
 * live filters from TransactionState, so each toggle is computed from the state as it stands at
 * the click. CopyUrl puts that same state into a TransactionFiltersQuery parameter on the current
 * page URL and copies it to the clipboard, unless the URL grows too long.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Models;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionFiltersDrawer;

public abstract class TransactionFiltersDrawerBase : StatefulComponent
{
    /// <summary>
    /// Backing field for Open, kept so the setter can compare the new value against the previous
    /// one.
    /// </summary>
    private bool _open;
    
    protected Menu _menu;
    
    /// <summary>
    /// TransactionState feeds the Selected* getters and sort handling, while TransactionFilters is
    /// the starting record that the private SetQueryAction overloads modify.
    /// </summary>
    protected abstract ITransactionState TransactionState { get; }
    protected abstract SortDirection SelectedSortDirection { get; }
    protected abstract TransactionFilters TransactionFilters { get; }

    /// <summary>
    /// Final step for every filter or sort change; the private overloads always pass
    /// SelectedSortDirection here so a filter edit keeps the current sort.
    /// </summary>
    protected abstract Task SetQueryAction(TransactionFilters transactionFilters, SortDirection sortDirection = SortDirection.None);
    
    public abstract Task HandleClearAll();
    
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    
    [Inject]
    public required IJSRuntimeService JsRuntime { get; set; }
    
    [Inject]
    public required ISnackbarService SnackbarService { get; set; }
    
    [Inject]
    public required NavigationManager NavigationManager { get; set; }
    
    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }
    
    [Inject]
    public required IStateLoader<TransactionsFilterDataState> TransactionsFilterDataState { get; set; }
    
    [Inject]
    public required IStateLoader<UserState> UserState {  get; set; }
    
    [Inject]
    public required IUserIdentityResolver UserIdentityResolver { get; set; }
    
    [Parameter] 
    public bool Open
    {
        get => _open;
        set
        {
            // OpenChanged is raised only on a real change, so a parent echoing the same value back
            // through two-way binding does not fire the callback again.
            if(_open == value)
                return;
            _open = value;
            OpenChanged.InvokeAsync(_open);
        }
    }
    
    [Parameter] 
    public EventCallback<bool> OpenChanged { get; set; }
    
    [Parameter] 
    public required string Width { get; set; }
    
    /// <summary>
    /// Multi-value getters return null when no filter is set, except SelectedAddresses and
    /// SelectedAssetIds, which fall back to an empty list.
    /// </summary>
    protected IImmutableSet<int> SelectedTaxYears => TransactionState.TransactionFilters?.TaxYears?.Values;
    protected List<Guid> SelectedAccountIds => TransactionState.TransactionFilters?.Accounts?.Values?.ToList();
    protected List<string> SelectedAddresses => TransactionState.TransactionFilters?.Addresses?.Values?.ToList() ?? new List<string>();
    protected List<string> SelectedAssetIds => TransactionState.TransactionFilters?.Assets?.Values?.ToList() ?? new List<string>();
    protected bool? Inflows => TransactionState.TransactionFilters?.Inflows?.Value;
    protected bool? Outflows => TransactionState.TransactionFilters?.Outflows?.Value;
    protected IImmutableSet<DorvoVan.TransactionModel.Classification> SelectedClassifications => TransactionState.TransactionFilters?.Classifications?.Values;
    /// <summary>
    /// Rebuilt on every read from the stored start and end strings; either side may be null.
    /// </summary>
    protected DateRange SelectedDateRange => new((TransactionState.TransactionFilters?.StartDate?.Value, TransactionState.TransactionFilters?.EndDate?.Value));
    protected IImmutableSet<WarningTypes> SelectedWarningTypes => TransactionState.TransactionFilters?.WarningTypes?.Values;
    protected bool? Ignored => TransactionState.TransactionFilters?.Ignored?.Value;
    protected bool? NotIgnored => TransactionState.TransactionFilters?.NotIgnored?.Value;
    protected bool? Edited => TransactionState.TransactionFilters?.Edited?.Value;
    protected bool? Nft => TransactionState.TransactionFilters?.Nft?.Value;
    protected bool? HasNotes => TransactionState.TransactionFilters?.HasNotes?.Value;
    protected bool? ManuallyCreated => TransactionState.TransactionFilters?.ManuallyCreated?.Value;
    /// <summary>
    /// True only when the role resolved from the user's claims is exactly "support" or "admin".
    /// </summary>
    protected bool SupportUser => UserIdentityResolver.GetUserRole(UserState.Value.Claims) is "support" or "admin";
    
    /// <summary>
    /// Handles the toggling of other transaction types.
    /// </summary>
    /// <param name="value">The value of the other transaction type toggle.</param>
    /// <param name="fieldName">The field name.</param>
    public virtual void HandleOtherTypeToggle(bool? value, string fieldName)
    {
        // Precedence makes this ((!value) ?? true) ? true : null, so a current value of true
        // clears the filter to null, while false or null sets it to true. fieldName must match one
        // of the names in the private single-value overload, or the filters come back unchanged.
        var filterItem = new FilterItemSingleValue<bool?>(!value ?? true ? true : null, fieldName);
        SetQueryAction(filterItem);
    }
    
    protected void HandleAssetSelectionChanged(List<string> value)
    {
        // The name "Assets" must equal nameof(TransactionFilters.Assets) for the private overload
        // to apply the item.
        var assetFilterItem = new FilterItemMultiValue<string>(value, "Assets");
        SetQueryAction(assetFilterItem);
    }

    public void HandleAdvancedAssetToggle(bool? value, string fieldName)
    {
        // Inflows and Outflows are kept mutually exclusive: the clicked one flips between true and
        // null from its current state, and the other is reset to null. Example: with Outflows
        // true, clicking "Inflows" gives Inflows true and Outflows null; clicking "Inflows" again
        // gives both null.
        bool? inflows = (fieldName == "Inflows") ? (Inflows == true ? null : true) : null;
        bool? outflows = (fieldName == "Outflows") ? (Outflows == true ? null : true) : null;
        var filterItemInflow = new FilterItemSingleValue<bool?>(inflows, "Inflows");
        var filterItemOutflow = new FilterItemSingleValue<bool?>(outflows, "Outflows");
        // Both items go in one call, so they are folded into a single filters record and
        // dispatched once.
        SetQueryAction(filterItemInflow, filterItemOutflow);
    }

    protected Task HandleSortSelectionChanged(SortDirection sortDirection)
    {
        // Reuses the filters currently in TransactionState unchanged and only replaces the sort
        // direction.
        return SetQueryAction(TransactionState.TransactionFilters, sortDirection);
    }

    protected void HandleAccountSelectionChanged(List<Guid> value)
    {
        // Reconciles the new checkbox selection in value with the parent/child account tree by
        // comparing it with the previously stored SelectedAccountIds.
        var allAccounts = AccountsState.Value.Accounts.Values.ToList();
        var selectedParentAccountIds = SelectedAccountIds?.ToHashSet() ?? Enumerable.Empty<Guid>().ToHashSet();
        // Ids present before but missing from value, that is, the ones just unchecked.
        var removedParentAccountIds = selectedParentAccountIds.Except(value ?? Enumerable.Empty<Guid>()).ToHashSet();
        // Holds the newly checked ids (value minus the previous selection) mapped to known
        // accounts; ids with no matching account are dropped by OfType.
        var removedParentAccounts = (value ?? Enumerable.Empty<Guid>()).ToHashSet().Except(SelectedAccountIds ?? Enumerable.Empty<Guid>()).ToHashSet()
            .Select(id => allAccounts.FirstOrDefault(o => o.Id == id))
            .OfType<Account>();
        
        var result = (value ?? Enumerable.Empty<Guid>()).ToHashSet();
        // A newly checked top-level account pulls in all its children. A newly checked child adds
        // its parent once every child of that parent is in the result. Example: with C2 already
        // selected under parent P {C1, C2}, checking C1 yields {C1, C2, P}.
        foreach (var account in removedParentAccounts)
        {
            if (account.ParentAccountId is null)
                result?.UnionWith(account.ChildAccountIds);
            else if(allAccounts.Any(parent => parent.Id == account.ParentAccountId && parent.ChildAccountIds.All(childId => result?.Contains(childId) ?? false)))
                result?.Add(account.ParentAccountId.Value);
        }
    
        // Unchecking propagates only while something is still selected, so an empty or null value
        // ends as an empty set. Unchecking a top-level account removes its children, and
        // unchecking a child removes its parent id. Example: previous {P, C1, C2}, unchecking C1
        // leaves {P, C2}, then P is dropped, giving {C2}.
        if (value is not null && value.Any() is true)
        {
            if (result?.Any() is true && removedParentAccountIds.Any())
            {
                foreach (var parent in removedParentAccountIds.Select(id => allAccounts.FirstOrDefault(o => o.Id == id)).OfType<Account>())
                {
                    if (parent.ParentAccountId is null)
                        result?.ExceptWith(parent.ChildAccountIds);
                    else result?.Remove(parent.ParentAccountId.Value);
                }
            }
        }
        
        result ??= new HashSet<Guid>();

        // FieldName "Accounts" makes the multi-value overload replace the Accounts filter with the
        // reconciled set.
        var idFilterItem = new FilterItemMultiValue<Guid> { FieldName = "Accounts", Values = result.ToImmutableHashSet() };
        SetQueryAction(idFilterItem);
    }

    protected void HandleYearToggle(int year)
    {
        // Toggles one year in the immutable set. A missing or empty set starts as just that year,
        // an existing year is removed, and any other year is added. Removing the last year leaves
        // an empty set, not null. Example: {2021, 2022} toggling 2022 gives {2021}.
        var existContains = (SelectedTaxYears is not null && SelectedTaxYears.Contains(year));
        IImmutableSet<int>? result;
        if (SelectedTaxYears is null || SelectedTaxYears.Count == 0)
            result = new List<int> { year }.ToImmutableHashSet();
        else if (existContains)
            result = SelectedTaxYears.Remove(year);
        else result = SelectedTaxYears.Add(year);

        var taxYearFilterItem = new FilterItemMultiValue<int>(result, "TaxYears");
        SetQueryAction(taxYearFilterItem);
    }

    protected void HandleClassificationToggle(DorvoVan.TransactionModel.Classification classification)
    {
        // Same toggle rules as HandleYearToggle, applied to the classification set.
        var existContains = (SelectedClassifications is not null && SelectedClassifications.Contains(classification));
        IImmutableSet<DorvoVan.TransactionModel.Classification>? result;
        if (SelectedClassifications is null || SelectedClassifications.Count == 0)
            result = new List<DorvoVan.TransactionModel.Classification> { classification }.ToImmutableHashSet();
        else if (existContains)
            result = SelectedClassifications.Remove(classification);
        else result = SelectedClassifications.Add(classification);

        var classificationFilterItem = new FilterItemMultiValue<DorvoVan.TransactionModel.Classification>(result, "Classifications");
        SetQueryAction(classificationFilterItem);
    }

    public void HandleIgnoredToggle(bool? value, string fieldName)
    {
        // Same mutual exclusion as HandleAdvancedAssetToggle: the named flag flips between true
        // and null, and the other is cleared.
        bool? ignored = (fieldName == "Ignored") ? (Ignored == true ? null : true) : null;
        bool? notIgnored = (fieldName == "NotIgnored") ? (NotIgnored == true ? null : true) : null;
        var filterItemIgnore = new FilterItemSingleValue<bool?>(ignored, "Ignored");
        var filterItemNotIgnore = new FilterItemSingleValue<bool?>(notIgnored, "NotIgnored");
        SetQueryAction(filterItemIgnore, filterItemNotIgnore);
    }

    protected void HandleSelectedDateRangeChanged(DateRange value)
    {
        // Start and end are sent together so both land in one filters record; a null side clears
        // that bound.
        var startDateFilterItem = new FilterItemSingleValue<string>(value.StartDate, "StartDate");
        var endDateFilterItem = new FilterItemSingleValue<string>(value.EndDate, "EndDate");
        SetQueryAction(startDateFilterItem, endDateFilterItem);
    }

    protected void HandleSelectedAddressesChanged(List<string> value)
    {
        // Replaces the whole address list with value rather than merging it.
        var filterItemAddress = new FilterItemMultiValue<string>(value, "Addresses");
        SetQueryAction(filterItemAddress);
    }

    protected async Task CopyUrl(params (string name, string value)[]? additionalParameters)
    {
        // Snapshot of the current filters from TransactionState plus the derived class's sort
        // direction. SelectedAssetIds and SelectedAddresses are never null here, while the other
        // lists may be.
        var filter = new TransactionFiltersQuery
        {
            HasNotes = HasNotes,
            Inflows = Inflows,
            Outflows = Outflows,
            Edited = Edited,
            Ignored = Ignored,
            NotIgnored = NotIgnored,
            ManuallyCreated = ManuallyCreated,
            Nft = Nft,
            StartDate = SelectedDateRange.StartDate,
            EndDate = SelectedDateRange.EndDate,
            SelectedAccountIds = SelectedAccountIds?.ToList(),
            SelectedTaxYears = SelectedTaxYears?.ToList(),
            SelectedClassifications = SelectedClassifications?.ToList(),
            SelectedAssetIds = SelectedAssetIds,
            SelectedSortDirection = SelectedSortDirection,
            SelectedWarningTypes = SelectedWarningTypes?.ToList(),
            SelectedAddresses = SelectedAddresses
        };
        
        var url = ConstructUrl(filter, additionalParameters);
        
        // The limit applies to the whole URL, including scheme, host and path; when it is exceeded
        // an error is shown and nothing is copied.
        if(url.Length > 1900)
            SnackbarService.Add("URL is too long. Try reducing the amount of Selected Assets, Classifications and/or Accounts", DisplayType.Danger);
        else
        {
            await JsRuntime.CopyToClipboard(url);
            SnackbarService.Add($"URL Copied", DisplayType.Success);
        }
    }
    
    private string ConstructUrl(TransactionFiltersQuery filter, (string name, string value)[]? additionalParameters)
    {
        // The whole query record is serialised by its ToString and escaped as a single parameter
        // value.
        var encodedText = Uri.EscapeDataString(filter.ToString());
        var query = $"TransactionFiltersQuery={encodedText}";

        if (additionalParameters is not null)
        {
            // Each kept pair is prepended, so the pairs end up in reverse order ahead of the
            // filter parameter. Pairs with an empty name or value are skipped. Example:
            // [("a","1"),("b","2")] gives "b=2&a=1&TransactionFiltersQuery=...".
            foreach (var (name, value) in additionalParameters)
            {
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                    query = $"{name}={Uri.EscapeDataString(value)}&{query}";
            }
        }
    
        // Setting Query replaces any query already on the current page URI while keeping its
        // scheme, host and path.
        var builder = new UriBuilder(NavigationManager.Uri)
        {
            Query = query
        };
        return builder.ToString();
    }
    
    private void SetQueryAction<T>(params FilterItemSingleValue<T>[] filterValues)
    {
        // Folds each item into the derived class's TransactionFilters with `with` copies, matching
        // FieldName against the property names; an unmatched name leaves the record as is. The
        // `as` cast yields null when T does not fit the property's type, which clears that filter,
        // so each item must carry the matching type.
        var transactionFilters = filterValues.Aggregate(TransactionFilters, (current, filterValue) => filterValue.FieldName switch
        {
            nameof(current.Inflows) => current with { Inflows = filterValue as FilterItemSingleValue<bool?> },
            nameof(current.Outflows) => current with { Outflows = filterValue as FilterItemSingleValue<bool?> },
            nameof(current.Ignored) => current with { Ignored =  filterValue as FilterItemSingleValue<bool?> },
            nameof(current.NotIgnored) => current with { NotIgnored = filterValue as FilterItemSingleValue<bool?> },
            nameof(current.Edited) => current with { Edited = filterValue as FilterItemSingleValue<bool?> },
            nameof(current.ManuallyCreated) => current with {ManuallyCreated = filterValue as FilterItemSingleValue<bool?> },
            nameof(current.Nft) => current with { Nft = filterValue as FilterItemSingleValue<bool?> },
            nameof(current.HasNotes) => current with { HasNotes = filterValue as FilterItemSingleValue<bool?> },
            nameof(current.StartDate) => current with { StartDate = filterValue as FilterItemSingleValue<string> },
            nameof(current.EndDate) => current with { EndDate = filterValue as FilterItemSingleValue<string> },
            _ => current
        });
        // Resolves to the abstract overload; passing SelectedSortDirection keeps the current sort.
        SetQueryAction(transactionFilters, SelectedSortDirection);
    }

    private void SetQueryAction<T>(params FilterItemMultiValue<T>[] filterValues)
    {
        // Multi-value counterpart with the same fold, name matching and type rule, covering tax
        // years, assets, accounts, addresses, transaction ids and classifications.
        var transactionFilters = filterValues.Aggregate(TransactionFilters, (current, filterValue) => filterValue.FieldName switch
        {
            nameof(current.TaxYears) => current with { TaxYears = filterValue as FilterItemMultiValue<int> },
            nameof(current.Assets) => current with { Assets = filterValue as FilterItemMultiValue<string> },
            nameof(current.Accounts) => current with { Accounts = filterValue as FilterItemMultiValue<Guid> },
            nameof(current.Addresses) => current with { Addresses = filterValue as FilterItemMultiValue<string> },
            nameof(current.TransactionIds) => current with { TransactionIds = filterValue as FilterItemMultiValue<long> },
            nameof(current.Classifications) => current with { Classifications = filterValue as FilterItemMultiValue<DorvoVan.TransactionModel.Classification> },
            _ => current
        });
        SetQueryAction(transactionFilters, SelectedSortDirection);
    }
}
