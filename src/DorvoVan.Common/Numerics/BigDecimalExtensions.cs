namespace DorvoVan.Numerics;

public static class BigDecimalExtensions
{
    /// <summary>
    /// Sum of the selected values; an empty sequence gives zero.
    /// </summary>
    public static BigDecimal Sum<T>(this IEnumerable<T> source, Func<T, BigDecimal> selector)
    {
        var sum = BigDecimal.Zero;
        foreach (var item in source)
        {
            sum += selector(item);
        }

        return sum;
    }

    /// <summary>
    /// Sum of the non-null selected values; null when every value is null or the sequence is
    /// empty.
    /// </summary>
    public static BigDecimal? Sum<T>(this IEnumerable<T> source, Func<T, BigDecimal?> selector)
    {
        BigDecimal? sum = null;
        foreach (var item in source)
        {
            if (selector(item) is { } value)
            {
                sum = (sum ?? BigDecimal.Zero) + value;
            }
        }

        return sum;
    }

    /// <summary>
    /// Parses an invariant-culture number, as written by <see cref="BigDecimal.ToString()"/>.
    /// </summary>
    public static BigDecimal ParseBigDecimal(this string value) => BigDecimal.Parse(value);
}
