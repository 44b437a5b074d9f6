/*
 * Holds the transaction filter choices as a flat object that can be turned into a compact JSON
 * string, read back from one, and mapped into a TransactionFilters instance. ToString and ToObject
 * form a round trip. ToString skips null properties and uses EmptyCollectionContractResolver to
 * shape collection output. ToObject always hands back a usable instance and tells through its
 * return value whether parsing worked. ToFilter wraps each flag and date in a single-value filter
 * item and each list in a multi-value item, naming every item after its TransactionFilters
 * property.
 */
using System;
using System.Collections.Generic;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public class TransactionFiltersQuery
{
    /// <summary>
    /// Nullable flags: null means the flag was not chosen, and NullValueHandling.Ignore keeps such
    /// entries out of the JSON string.
    /// </summary>
    public bool? Inflows { get; set; }
    public bool? Outflows { get; set; }
    public bool? Edited { get; set; }
    public bool? Ignored { get; set; }
    public bool? NotIgnored { get; set; }
    public bool? ManuallyCreated { get; set; }
    public bool? HasNotes { get; set; }
    public bool? Nft { get; set; }
    /// <summary>
    /// Dates stay as strings and are handed to the filter item unparsed.
    /// </summary>
    public string? StartDate { get; set; }
    public string? EndDate { get; set; }

    /// <summary>
    /// These Selected… lists map to filter properties with other names in ToFilter (Addresses,
    /// Accounts, Assets and so on), so a rename on either side needs that mapping updated too.
    /// </summary>
    public List<string>? SelectedAddresses { get; set; }
    public List<Guid>? SelectedAccountIds { get; set; }
    public List<int>? SelectedTaxYears { get; set; }
    public List<TransactionModel.Classification>? SelectedClassifications { get; set; }
    public List<string>? SelectedAssetIds { get; set; }
    public List<WarningTypes>? SelectedWarningTypes { get; set; }

    /// <summary>
    /// Kept in the JSON round trip, but ToFilter does not copy it into TransactionFilters.
    /// </summary>
    public SortDirection? SelectedSortDirection { get; set; }

    public override string ToString()
    {
        // The error handler marks every serialization error as handled, so a member that fails is
        // skipped and the call does not throw.
        var json = JsonConvert.SerializeObject(this, new JsonSerializerSettings
        {
            ContractResolver = new EmptyCollectionContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Formatting = Formatting.None,
            Error = (_, evt) =>
            {
                evt.ErrorContext.Handled = true;
            }
        });

        return json;
    }

    /// <summary>
    /// Returns true only when deserialization yields an object; otherwise item is set to a new
    /// empty query and false is returned, so callers never get null.
    /// </summary>
    public static bool ToObject(string query, out TransactionFiltersQuery item)
    {
        // Errors are handled here as well, so a member that fails to read is left at its default.
        item = JsonConvert.DeserializeObject<TransactionFiltersQuery>(query, new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Formatting = Formatting.None,
            Error = (_, evt) =>
            {
                evt.ErrorContext.Handled = true;
            }
        });

        // A JSON literal null, for example, deserializes to null and falls through to the empty
        // default below.
        if (item is { }) return true;

        item = new TransactionFiltersQuery();
        return false;
    }

    /// <summary>
    /// Null values and null lists are passed to the filter items as they are; no defaults are
    /// filled in here.
    /// </summary>
    public static TransactionFilters ToFilter(TransactionFiltersQuery query)
    {
        var filters = new TransactionFilters
        {
            Inflows = new FilterItemSingleValue<bool?>(query.Inflows, nameof(TransactionFilters.Inflows)),
            Outflows = new FilterItemSingleValue<bool?>(query.Outflows, nameof(TransactionFilters.Outflows)),
            Edited = new FilterItemSingleValue<bool?>(query.Edited, nameof(TransactionFilters.Edited)),
            Ignored = new FilterItemSingleValue<bool?>(query.Ignored, nameof(TransactionFilters.Ignored)),
            NotIgnored = new FilterItemSingleValue<bool?>(query.NotIgnored, nameof(TransactionFilters.NotIgnored)),
            ManuallyCreated = new FilterItemSingleValue<bool?>(query.ManuallyCreated, nameof(TransactionFilters.ManuallyCreated)),
            HasNotes = new FilterItemSingleValue<bool?>(query.HasNotes, nameof(TransactionFilters.HasNotes)),
            Nft = new FilterItemSingleValue<bool?>(query.Nft, nameof(TransactionFilters.Nft)),
            StartDate = new FilterItemSingleValue<string>(query.StartDate, nameof(TransactionFilters.StartDate)),
            EndDate = new FilterItemSingleValue<string>(query.EndDate, nameof(TransactionFilters.EndDate)),

            Addresses = new FilterItemMultiValue<string>(query.SelectedAddresses, nameof(TransactionFilters.Addresses)),
            Accounts = new FilterItemMultiValue<Guid>(query.SelectedAccountIds, nameof(TransactionFilters.Accounts)),
            TaxYears = new FilterItemMultiValue<int>(query.SelectedTaxYears, nameof(TransactionFilters.TaxYears)),
            Classifications = new FilterItemMultiValue<TransactionModel.Classification>(query.SelectedClassifications, nameof(TransactionFilters.Classifications)),
            Assets = new FilterItemMultiValue<string>(query.SelectedAssetIds, nameof(TransactionFilters.Assets)),
            WarningTypes = new FilterItemMultiValue<WarningTypes>(query.SelectedWarningTypes, nameof(TransactionFilters.WarningTypes)),
        };

        return filters;
    }
}
