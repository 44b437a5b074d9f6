/*
 * Turns a nullable amount in cents into an en-US currency string with two decimals, prefixed with
 * US unless the home currency value is zero.
 */
using System.Globalization;

using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Helpers;

public static class CurrencyHelpers
{
    public static string GetAmountInDollars(long? amountInCents, int usersHomeCurrency)
    {
        if (amountInCents == null)
        {
            return string.Empty;
        }

        // 12345 cents divides to 123.45 before it is formatted.
        var result = Decimal.Divide(Convert.ToDecimal(amountInCents), 100).ToLocalCurrency(new CultureInfo("en-US"), 2);

        // its a usd report, return early without the US prefix
        if (usersHomeCurrency == 0)
        {
            return result;
        }

        return $"US{result}";
    }
}
