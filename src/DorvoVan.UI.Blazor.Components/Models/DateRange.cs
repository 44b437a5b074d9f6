namespace DorvoVan.UI.Blazor.Components.Models;

/// <summary>
/// A date range whose ends are Unix milliseconds held as text (the form filters and DateTimeInput
/// use); either end may be missing.
/// </summary>
public record DateRange
{
    public string? StartDate { get; }

    public string? EndDate { get; }

    public long? StartDateMs => long.TryParse(StartDate, out var ms) ? ms : null;

    public long? EndDateMs => long.TryParse(EndDate, out var ms) ? ms : null;

    public DateRange((string? Start, string? End) range)
    {
        StartDate = range.Start;
        EndDate = range.End;
    }

    public DateRange((long? Start, long? End) range)
        : this((range.Start?.ToString(), range.End?.ToString()))
    {
    }

    public DateRange((DateTimeOffset? Start, DateTimeOffset? End) range)
        : this((range.Start?.ToUnixTimeMilliseconds(), range.End?.ToUnixTimeMilliseconds()))
    {
    }
}
