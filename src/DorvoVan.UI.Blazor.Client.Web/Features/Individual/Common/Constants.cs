/*
 * Shared number, date and time format strings plus a tooltip icon class.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common;

public static class Constants
{
    /// <summary>
    /// Groups thousands and keeps at least two and at most eight decimals, matching
    /// MaxDecimalPlaces. With en-US separators 1234.5 gives 1,234.50, while the variant below drops
    /// the forced zeros and gives 1,234.5.
    /// </summary>
    internal const string NumberFormat = "#,0.00######";
    internal const string NumberFormatWithoutTrailingZero = "#,0.########";
    internal const string NftNumberFormat = "#,0";
    internal const int MaxDecimalPlaces = 8;

    public static class BigDecimal
    {
        internal const string NumberFormat = "N2######";
        internal const string NumberFormatWithoutTrailingZero = "N0########";
        internal const string NftNumberFormat = "N0";
    }

    internal const string TransactionDateFormat = "MMM dd, yyyy";
    /// <summary>
    /// hh with tt gives a 12-hour clock with an AM/PM designator.
    /// </summary>
    internal const string TransactionTimeFormat = "hh:mm tt";
    internal const string TransactionRowTimestampFormat = "MMM dd, yyyy hh:mm tt";

    internal const string TooltipIconHoverClass = "text-gray-500 cursor-pointer hover:text-gray-950";
}
