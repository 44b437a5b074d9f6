namespace DorvoVan.UI.Common.Extensions;

public static class DateTimeOffsetExtensions
{
    /// <summary>
    /// Midnight of the first day of the same month, keeping the offset.
    /// </summary>
    public static DateTimeOffset FirstOfTheMonth(this DateTimeOffset value)
        => new(value.Year, value.Month, 1, 0, 0, 0, value.Offset);

    /// <summary>
    /// Compares the calendar days only: negative when <paramref name="value"/> falls on an
    /// earlier day than <paramref name="other"/>, 0 on the same day, positive on a later one.
    /// </summary>
    public static int CompareDayTo(this DateTimeOffset value, DateTimeOffset other)
        => value.Date.CompareTo(other.Date);

    /// <summary>
    /// How long before <paramref name="now"/> the value lies: "just now", "5 minutes ago",
    /// "3 hours ago", "yesterday", "4 days ago", and the date (e.g. "Mar 5, 2024") from a week on.
    /// </summary>
    public static string ToRelativeString(this DateTimeOffset value, DateTimeOffset now)
    {
        var elapsed = now - value;

        if (elapsed < TimeSpan.FromMinutes(1)) return "just now";
        if (elapsed < TimeSpan.FromHours(1)) return Ago((int)elapsed.TotalMinutes, "minute");
        if (elapsed < TimeSpan.FromDays(1)) return Ago((int)elapsed.TotalHours, "hour");
        if (elapsed < TimeSpan.FromDays(2)) return "yesterday";
        if (elapsed < TimeSpan.FromDays(7)) return Ago((int)elapsed.TotalDays, "day");

        return value.ToString("MMM d, yyyy");
    }

    private static string Ago(int count, string unit) => $"{count} {unit.PluralizeIf(count != 1)} ago";
}
