/*
 * Holds the editable state of the bulk missing-price form: a selected key, per-key price lists for
 * single transactions and for date ranges, per-key date bounds, and a flag for the active input
 * mode. InitializeAssetPrices replaces the individual prices and the bounds together. The
 * date-range dictionary is never replaced, starts empty and changes only through mutation.
 */
using DorvoVan.UI.Blazor.Components.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.BulkMissingHistoricalPrice;

public class BulkMissingHistoricalPriceFormModel
{
    public string SelectedAssetId { get; set; } = string.Empty;

    public IDictionary<
        string,
        List<IndividualMissingHistoricalPrice>
    > IndividualAssetPrices { get; private set; } = new Dictionary<
        string,
        List<IndividualMissingHistoricalPrice>
    >();

    public IDictionary<
        string,
        List<DateRangeMissingHistoricalPrice>
    > DateRangeAssetPrices { get; } = new Dictionary<
        string,
        List<DateRangeMissingHistoricalPrice>
    >();

    public IDictionary<string, DateRangeBounds> DateRangeBounds { get; private set; } =
        new Dictionary<string, DateRangeBounds>();

    public bool DateRangePriceInputMode { get; set; }

    /// <summary>
    /// Stores the passed dictionaries themselves, not copies, so later changes the caller makes to
    /// them also show here.
    /// </summary>
    internal void InitializeAssetPrices(
        IDictionary<string, List<IndividualMissingHistoricalPrice>> assetPrices,
        IDictionary<string, DateRangeBounds> dateRangeBounds
    )
    {
        IndividualAssetPrices = assetPrices;
        DateRangeBounds = dateRangeBounds;
    }
}

public class IndividualMissingHistoricalPrice : MissingHistoricalPrice
{
    public long TransactionId { get; init; }
    public DateTimeOffset Date { get; init; }
    /// <summary>
    /// Uses DateTimeOffset's default ToString, so the text follows the current culture.
    /// </summary>
    public string Timestamp => Date.ToString();
}

public class DateRangeMissingHistoricalPrice : MissingHistoricalPrice
{
    /// <summary>
    /// Both ends start null, so a new range has no bounds until they are set.
    /// </summary>
    public DateRange DateRange { get; set; } = new((default(long?), default(long?)));
    public int Index { get; set; }

    public bool Disabled { get; set; }
}

public abstract class MissingHistoricalPrice
{
    /// <summary>
    /// Kept as raw input text, which is empty until a value is entered.
    /// </summary>
    public string HistoricalPrice { get; set; } = string.Empty;
}

public class DateRangeBounds(DateTimeOffset minDate, DateTimeOffset maxDate)
{
    public DateTimeOffset MinDate { get; private set; } = minDate;
    public DateTimeOffset MaxDate { get; private set; } = maxDate;
}
