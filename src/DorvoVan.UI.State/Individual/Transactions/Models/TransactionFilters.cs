/*
 * Holds the transaction list's filter selections as optional single- or multi-value items and
 * derives two things from them: a date range and whether any filter is set. The date range prefers
 * explicit start and end timestamps, and falls back to the span of the selected tax years only
 * when neither timestamp is set.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

using DorvoVan.Numerics;
using DorvoVan.TransactionModel;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record TransactionFilters
{
    public FilterItemMultiValue<int>? TaxYears { get; init; }
    public FilterItemMultiValue<Guid>? Accounts { get; init; }
    public FilterItemMultiValue<string>? Addresses { get; init; }
    public FilterItemMultiValue<string>? Assets { get; init; }
    public FilterItemSingleValue<bool?>? Inflows { get; init; }
    public FilterItemSingleValue<bool?>? Outflows { get; init; }
    public FilterItemMultiValue<Classification>? Classifications { get; init; }
    public FilterItemSingleValue<string>? StartDate { get; init; }
    public FilterItemSingleValue<string>? EndDate { get; init; }
    public FilterItemMultiValue<long>? TransactionIds { get; init; }
    public FilterItemSingleValue<bool?>? Ignored { get; init; }
    public FilterItemSingleValue<bool?>? NotIgnored { get; init; }
    public FilterItemSingleValue<bool?>? Edited { get; init; }
    public FilterItemSingleValue<bool?>? Nft { get; init; }
    public FilterItemSingleValue<bool?>? HasNotes { get; init; }
    public FilterItemSingleValue<bool?>? ManuallyCreated { get; init; }
    public FilterItemMultiValue<WarningTypes>? WarningTypes { get; init; }

    public (DateTimeOffset? minDate, DateTimeOffset? maxDate) TimeFilter
    {
        get
        {
            // Either explicit bound wins over tax years; a missing bound stays null rather than
            // being filled from the years.
            if (StartDate?.Value is not null || EndDate?.Value is not null)
            {
                // Date values are Unix milliseconds stored as strings; long.Parse throws on
                // anything that is not an integer.
                var selectedMinDate = StartDate?.Value is not null
                    ? DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(StartDate.Value))
                    : (DateTimeOffset?)null;
                var selectedMaxDate = EndDate?.Value is not null
                    ? DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(EndDate.Value))
                    : (DateTimeOffset?)null;

                return (selectedMinDate, selectedMaxDate);
            }

            if (TaxYears?.Values is not null && TaxYears.Values.Any())
            {
                // Years {2023, 2021} sort to 2021..2023 and give 2021-01-01T00:00:00Z to
                // 2023-12-31T23:59:59Z, including any unselected years in between.
                var taxYears = TaxYears.Values.OrderBy(y => y).ToList();
                var minDate = new DateTimeOffset(taxYears.First(), 1, 1, 0, 0, 0, TimeSpan.Zero);
                var maxDate = new DateTimeOffset(taxYears.Last(), 12, 31, 23, 59, 59, TimeSpan.Zero);
                return (minDate, maxDate);
            }

            // No dates and no tax years means no time bound on either side.
            return (null, null);
        }
    }

    /// <summary>
    /// NotIgnored counts as active unless its value is exactly true, so a null NotIgnored item or a
    /// null or false value makes this true; the other toggles count only when their value is
    /// non-null.
    /// </summary>
    public bool HasActiveFilter =>
        TaxYears?.Values is { Count: > 0 } ||
        Accounts?.Values is { Count: > 0 } ||
        Addresses?.Values is { Count: > 0 } ||
        Assets?.Values is { Count: > 0 } ||
        Inflows?.Value is not null ||
        Outflows?.Value is not null ||
        Classifications?.Values is { Count: > 0 } ||
        Ignored?.Value is not null ||
        NotIgnored?.Value is not true ||
        Edited?.Value is not null ||
        HasNotes?.Value is not null ||
        Nft?.Value is not null ||
        ManuallyCreated?.Value is not null ||
        TransactionIds?.Values is { Count: > 0 } ||
        !string.IsNullOrEmpty(StartDate?.Value) ||
        !string.IsNullOrEmpty(EndDate?.Value);
}
