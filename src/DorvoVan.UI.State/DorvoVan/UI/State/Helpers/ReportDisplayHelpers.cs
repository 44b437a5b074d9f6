/*
 * Builds tax-report headers and date ranges from a country enum value and a starting year.
 * GetDateTimeTaxYearRange holds the per-country start and end dates, and both the range string and
 * the per-transaction header rely on it; unlisted countries fall back to the calendar year.
 * Headers use a split-year label for the listed countries, while United Kingdom and the default
 * get a single year.
 */
using DorvoVan.Common.Enums;

namespace DorvoVan.UI.State.Helpers;

public record ReportDisplayHelpers
{
    public static string GetTaxHeader(int countryValue, int year)
    {
        // Example: Canada with year 2023 gives (2024)%100 = 24, so "2023/24 Tax Report".
        string taxHeader = Enum.ToObject(typeof(CCountry), countryValue) switch
        {
            CCountry.United_Kingdom => $"{year} Tax Report",
            CCountry.Canada => $"{year}/{(year + 1)%100} Tax Report",
            CCountry.Australia => $"{year}/{(year + 1)%100} Tax Report",
            CCountry.Germany => $"{year}/{(year + 1)%100} Tax Report",
            CCountry.Israel => $"{year}/{(year + 1)%100} Tax Report",
            CCountry.Norway => $"{year}/{(year + 1)%100} Tax Report",
            CCountry.Sweden => $"{year}/{(year + 1)%100} Tax Report",
            _ => $"{year} Tax Report",
        };

        return taxHeader;
    }

    public static string GetTaxHeaderForTransaction(int countryValue, DateTimeOffset timestamp)
    {
        var tuple = GetDateTimeTaxYearRange(countryValue, timestamp.Year);

        // A timestamp earlier than the start of its calendar year's tax year belongs to the
        // previous one: Australia, 15 Feb 2024, range starts 1 Apr 2024, so the header year is
        // 2023.
        var yearForTransaction = timestamp < tuple.Item1
            ? timestamp.Year - 1
            : timestamp.Year;

        return GetTaxHeader(countryValue, yearForTransaction);
    }

    public static string GetTaxYearRange(int countryValue, int year)
    {
        var (start, end) = GetDateTimeTaxYearRange(countryValue, year);

        return $"{start:MMM d, yyyy} - {end:MMM d, yyyy}";
    }

    public static (DateTimeOffset, DateTimeOffset) GetDateTimeTaxYearRange(int countryValue, int year)
    {
        return Enum.ToObject(typeof(CCountry), countryValue) switch
        {
            CCountry.Canada => (CreateDateTimeOffset(year, 7, 1), CreateDateTimeOffset(year + 1, 6, 30, false)),
            CCountry.Australia => (CreateDateTimeOffset(year, 4, 1), CreateDateTimeOffset(year + 1, 3, 31, false)),
            CCountry.Germany => (CreateDateTimeOffset(year, 4, 6), CreateDateTimeOffset(year + 1, 4, 5, false)),
            CCountry.Israel => (CreateDateTimeOffset(year, 3, 1), CreateDateTimeOffset(year + 1, 2, 28, false)),
            CCountry.Sweden => (CreateDateTimeOffset(year, 1, 3), CreateDateTimeOffset(year + 1, 1, 2, false)),
            CCountry.Norway => (CreateDateTimeOffset(year, 4, 1), CreateDateTimeOffset(year + 1, 3, 31, false)),
            _ => (CreateDateTimeOffset(year, 1, 1), CreateDateTimeOffset(year, 12, 31, false)),
        };
    }

    private static DateTimeOffset CreateDateTimeOffset(int year, int month, int day, bool start = true)
    {
        // End dates are set to 23:59:59.999 so the range covers the whole last day; both ends use
        // DateTimeOffset.UtcNow.Offset, which is always zero.
        if (!start)
        {
            return new DateTimeOffset(year, month, day, 23, 59, 59, 999, DateTimeOffset.UtcNow.Offset);
        }

        return new DateTimeOffset(year, month, day, 0, 0, 0, 0, DateTimeOffset.UtcNow.Offset);
    }
}
