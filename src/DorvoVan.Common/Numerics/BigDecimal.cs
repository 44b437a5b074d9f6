/*
 * Stores exact decimal values as a BigInteger mantissa times a power of ten, normalised by the
 * main constructor so Equals and GetHashCode can compare fields directly. Every result goes back
 * through that constructor: addition aligns exponents, multiplication adds them, and Compare reads
 * the sign of a difference. Parse and the plain ToString convert to and from invariant text. The
 * format methods call Round, then FormatNumber, which groups digits through Group and applies the
 * culture's sign and currency layouts through ApplyPattern.
 */
using System.Globalization;
using System.Numerics;

namespace DorvoVan.Numerics;

/// <summary>
/// Arbitrary-precision decimal number: <c>Mantissa * 10^Exponent</c>. Values are kept normalised
/// (no trailing zeros in the mantissa, zero has exponent 0), so equal numbers have equal fields
/// and the same hash code. For example, <c>new BigDecimal(1, -2)</c> is 0.01.
/// </summary>
public readonly struct BigDecimal : IEquatable<BigDecimal>, IComparable<BigDecimal>
{
    /// <summary>
    /// Built through the constructor, so it has exponent 0 like every other zero result.
    /// </summary>
    public static readonly BigDecimal Zero = new(0);

    public BigInteger Mantissa { get; }

    /// <summary>
    /// Positive when trailing zeros were moved out of the mantissa: 1500 is stored as 15 with
    /// exponent 2.
    /// </summary>
    public int Exponent { get; }

    public BigDecimal(int value) : this(new BigInteger(value), 0)
    {
    }

    public BigDecimal(int mantissa, int exponent) : this(new BigInteger(mantissa), exponent)
    {
    }

    /// <summary>
    /// Moves factors of ten from mantissa to exponent: (1500, -2) becomes (150, -1), then (15, 0),
    /// and stops because 15 leaves remainder 5.
    /// </summary>
    public BigDecimal(BigInteger mantissa, int exponent)
    {
        // Zero must exit first, because it divides by 10 with no remainder forever and the loop
        // would never end.
        if (mantissa.IsZero)
        {
            Mantissa = BigInteger.Zero;
            Exponent = 0;
            return;
        }

        while (true)
        {
            // For negatives the remainder takes the mantissa's sign, so -120 still gives remainder
            // 0 and quotient -12.
            var quotient = BigInteger.DivRem(mantissa, 10, out var remainder);
            if (!remainder.IsZero)
            {
                break;
            }

            mantissa = quotient;
            exponent++;
        }

        Mantissa = mantissa;
        Exponent = exponent;
    }

    /// <summary>
    /// Parses an invariant-culture number such as "-1234.5678", "+0.1" or "1.5E-7".
    /// </summary>
    public static BigDecimal Parse(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var text = value.Trim();
        var exponent = 0;
        // The exponent is split off first: "1.5E-7" leaves "1.5" and -7, while an empty tail such
        // as "1e" fails TryParse and throws.
        var exponentIndex = text.IndexOfAny(['e', 'E']);
        if (exponentIndex >= 0)
        {
            if (!int.TryParse(text[(exponentIndex + 1)..], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out exponent))
            {
                throw new FormatException($"'{value}' is not a valid number.");
            }

            text = text[..exponentIndex];
        }

        var negative = false;
        if (text.StartsWith('-') || text.StartsWith('+'))
        {
            negative = text[0] == '-';
            text = text[1..];
        }

        // Only the first point splits the text, so a second point fails the digit check; ".5" and
        // "5." parse, but "." alone throws.
        var pointIndex = text.IndexOf('.');
        var integerDigits = pointIndex >= 0 ? text[..pointIndex] : text;
        var fractionDigits = pointIndex >= 0 ? text[(pointIndex + 1)..] : string.Empty;
        var digits = integerDigits + fractionDigits;

        if (digits.Length == 0 || !digits.All(char.IsAsciiDigit))
        {
            throw new FormatException($"'{value}' is not a valid number.");
        }

        var mantissa = BigInteger.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture);
        // Each fraction digit lowers the exponent by one: "1.5E-7" gives 15 at exponent -8, and
        // "007.50" gives 750 at -2, normalised to 75 at -1.
        return new BigDecimal(negative ? -mantissa : mantissa, exponent - fractionDigits.Length);
    }

    /// <summary>
    /// Returns -1, 0 or 1 as <paramref name="left"/> is less than, equal to or greater than
    /// <paramref name="right"/>.
    /// </summary>
    public static int Compare(BigDecimal left, BigDecimal right) => (left - right).Mantissa.Sign;

    /// <summary>
    /// Divides and cuts the quotient toward zero after <paramref name="precision"/> decimal places,
    /// so 2 / 3 with precision 6 is 0.666666.
    /// </summary>
    public static BigDecimal DivideTrunc(BigDecimal dividend, BigDecimal divisor, int precision)
    {
        // Multiplying by 10^precision makes the quotient an integer at exponent -precision: 2/3 at
        // precision 6 is 2 × 10^6 / 3 = 666666. A negative shift moves the power of ten onto the
        // divisor, since Pow needs a non-negative exponent.
        var shift = dividend.Exponent - divisor.Exponent + precision;
        // BigInteger division truncates toward zero, so -2/3 gives -0.666666, and a zero divisor
        // throws DivideByZeroException.
        var quotient = shift >= 0
            ? dividend.Mantissa * BigInteger.Pow(10, shift) / divisor.Mantissa
            : dividend.Mantissa / (divisor.Mantissa * BigInteger.Pow(10, -shift));
        return new BigDecimal(quotient, -precision);
    }

    public BigDecimal Absolute() => new(BigInteger.Abs(Mantissa), Exponent);

    public bool IsNegative() => Mantissa.Sign < 0;

    /// <summary>
    /// Rounds to <paramref name="decimals"/> decimal places with the given rounding mode; values
    /// with fewer decimals are returned unchanged.
    /// </summary>
    public BigDecimal Round(int decimals, MidpointRounding mode)
    {
        // Counts the mantissa digits past the wanted decimals: 1.2345 (12345 at -4) rounded to 2
        // decimals drops 2 digits. Negative decimals round left of the point.
        var dropped = -decimals - Exponent;
        if (dropped <= 0)
        {
            return this;
        }

        var divisor = BigInteger.Pow(10, dropped);
        var quotient = BigInteger.DivRem(Mantissa, divisor, out var remainder);
        if (!remainder.IsZero)
        {
            // Doubling the remainder compares it with half the divisor. For 1.2345, 123 remainder
            // 45 gives 90 < 100 and keeps 1.23. For 1.235, 123 remainder 5 out of 10 is a
            // midpoint, so AwayFromZero and ToEven (123 is odd) both give 1.24, while ToEven keeps
            // 1.225 at 1.22. Adding the sign steps away from zero for either sign. An unsupported
            // mode throws only when the remainder is nonzero.
            var sign = remainder.Sign;
            var twiceRemainder = BigInteger.Abs(remainder) * 2;
            var roundAway = mode switch
            {
                MidpointRounding.ToZero => false,
                MidpointRounding.ToNegativeInfinity => sign < 0,
                MidpointRounding.ToPositiveInfinity => sign > 0,
                MidpointRounding.AwayFromZero => twiceRemainder >= divisor,
                MidpointRounding.ToEven => twiceRemainder > divisor || (twiceRemainder == divisor && !quotient.IsEven),
                _ => throw new ArgumentOutOfRangeException(nameof(mode), mode, null)
            };

            if (roundAway)
            {
                quotient += sign;
            }
        }

        // The constructor normalises a carry: 1.999 rounded to 2 decimals is 200 at -2, stored as
        // 2.
        return new BigDecimal(quotient, -decimals);
    }

    /// <summary>
    /// Plain invariant notation without exponent, e.g. "-0.00012" or "1500"; <see cref="Parse"/>
    /// reads it back to the same value.
    /// </summary>
    public override string ToString()
    {
        var digits = BigInteger.Abs(Mantissa).ToString(CultureInfo.InvariantCulture);
        string text;
        if (Exponent >= 0)
        {
            // Zero always has exponent 0 and prints "0"; 15 at exponent 2 prints "1500".
            text = Mantissa.IsZero ? digits : digits + new string('0', Exponent);
        }
        else
        {
            var scale = -Exponent;
            // Padding keeps a digit before the point: 12 at -5 becomes "000012", split into "0"
            // and "00012".
            digits = digits.PadLeft(scale + 1, '0');
            text = digits[..^scale] + "." + digits[^scale..];
        }

        return Mantissa.Sign < 0 ? "-" + text : text;
    }

    /// <summary>
    /// Formats with a standard numeric format: "N" (grouped), "F" (fixed) or "C" (currency),
    /// each with an optional number of decimals, e.g. "N2" or "C0". A null or empty format gives
    /// the plain number with the culture's decimal separator.
    /// </summary>
    public string ToString(string? format, IFormatProvider? provider)
    {
        var numberFormat = NumberFormatInfo.GetInstance(provider);
        if (string.IsNullOrEmpty(format))
        {
            // Half of int.MaxValue keeps -decimals - Exponent in Round from overflowing, yet drops
            // no digits for exponents down to -int.MaxValue / 2.
            return FormatNumber(int.MaxValue / 2, 0, false, false, numberFormat);
        }

        // The digits after the letter must be plain 0-9, so "N-1" throws. A bare letter leaves
        // null, and the culture's default count applies.
        int? decimals = format.Length > 1
            ? int.TryParse(format[1..], NumberStyles.None, CultureInfo.InvariantCulture, out var parsed)
                ? parsed
                : throw new FormatException($"Format '{format}' is not supported.")
            : null;

        // The letter is case-insensitive. Minimum and maximum decimals match, so "N2" pads 1234.5
        // to two decimals.
        return char.ToUpperInvariant(format[0]) switch
        {
            'N' => FormatNumber(decimals ?? numberFormat.NumberDecimalDigits, decimals ?? numberFormat.NumberDecimalDigits, true, false, numberFormat),
            'F' => FormatNumber(decimals ?? numberFormat.NumberDecimalDigits, decimals ?? numberFormat.NumberDecimalDigits, false, false, numberFormat),
            'C' => FormatNumber(decimals ?? numberFormat.CurrencyDecimalDigits, decimals ?? numberFormat.CurrencyDecimalDigits, true, true, numberFormat),
            _ => throw new FormatException($"Format '{format}' is not supported.")
        };
    }

    /// <summary>
    /// Like <see cref="ToString(string, IFormatProvider)"/>, and also reads "N" followed by '#'
    /// signs as optional extra decimals: "N2######" shows at least 2 and at most 8 decimals
    /// (1234.5 gives "1,234.50"), "N0########" drops trailing zeros up to 8 decimals. A null culture
    /// means the current culture.
    /// </summary>
    public string ToStringCustom(string format, CultureInfo? culture = null)
    {
        culture ??= CultureInfo.CurrentCulture;
        // For "N2######" the '#' run starts at index 2, "2" is the minimum, and the maximum is 2 +
        // (8 - 2) = 8.
        var optionalStart = format.IndexOf('#');
        // When no digit comes before the '#' run, as in "N###", or '#' is mixed with other
        // characters, the format falls through to ToString, which throws.
        if (format.Length > 1 && char.ToUpperInvariant(format[0]) == 'N' && optionalStart > 0
            && format[optionalStart..].All(c => c == '#')
            && int.TryParse(format[1..optionalStart], NumberStyles.None, CultureInfo.InvariantCulture, out var minDecimals))
        {
            var maxDecimals = minDecimals + format.Length - optionalStart;
            return FormatNumber(maxDecimals, minDecimals, true, false, NumberFormatInfo.GetInstance(culture));
        }

        return ToString(format, culture);
    }

    /// <summary>
    /// Rounds half away from zero to <paramref name="maxDecimals"/>, pads to
    /// <paramref name="minDecimals"/>, and applies the culture's separators and sign patterns.
    /// </summary>
    private string FormatNumber(int maxDecimals, int minDecimals, bool grouping, bool currency, NumberFormatInfo numberFormat)
    {
        // Rounds half away from zero before padding, so "N2" shows 2.345 as 2.35 and -2.345 as
        // -2.35.
        var rounded = Round(maxDecimals, MidpointRounding.AwayFromZero);
        var digits = BigInteger.Abs(rounded.Mantissa).ToString(CultureInfo.InvariantCulture);
        if (rounded.Exponent > 0 && !rounded.Mantissa.IsZero)
        {
            digits += new string('0', rounded.Exponent);
        }

        var scale = Math.Max(0, -rounded.Exponent);
        digits = digits.PadLeft(scale + 1, '0');
        var integerPart = digits[..^scale];
        // Pads up to minDecimals and keeps longer fractions: with "N2######", 1234.5 gets "50",
        // but 1.23456 keeps all five digits.
        var fractionPart = digits[^scale..].PadRight(minDecimals, '0');

        if (grouping)
        {
            integerPart = Group(integerPart,
                currency ? numberFormat.CurrencyGroupSizes : numberFormat.NumberGroupSizes,
                currency ? numberFormat.CurrencyGroupSeparator : numberFormat.NumberGroupSeparator);
        }

        var separator = currency ? numberFormat.CurrencyDecimalSeparator : numberFormat.NumberDecimalSeparator;
        var number = fractionPart.Length > 0 ? integerPart + separator + fractionPart : integerPart;
        // Read after rounding, so -0.004 with "N2" becomes zero and shows no minus sign.
        var negative = rounded.Mantissa.Sign < 0;

        if (currency)
        {
            // The arrays are indexed by NumberFormatInfo pattern numbers, so their order must stay
            // as written.
            var pattern = negative
                ? CurrencyNegativePatterns[numberFormat.CurrencyNegativePattern]
                : CurrencyPositivePatterns[numberFormat.CurrencyPositivePattern];
            return ApplyPattern(pattern, number, numberFormat);
        }

        return negative ? ApplyPattern(NumberNegativePatterns[numberFormat.NumberNegativePattern], number, numberFormat) : number;
    }

    /// <summary>
    /// In these patterns 'n' is the number, '$' the currency symbol and '-' the culture's negative
    /// sign; other characters are copied.
    /// </summary>
    private static readonly string[] NumberNegativePatterns = ["(n)", "-n", "- n", "n-", "n -"];

    private static readonly string[] CurrencyPositivePatterns = ["$n", "n$", "$ n", "n $"];

    private static readonly string[] CurrencyNegativePatterns =
    [
        "($n)", "-$n", "$-n", "$n-", "(n$)", "-n$", "n-$", "n$-", "-n $", "-$ n", "n $-", "$ n-", "$ -n", "n- $", "($ n)", "(n $)", "$- n"
    ];

    private static string ApplyPattern(string pattern, string number, NumberFormatInfo numberFormat)
    {
        var builder = new System.Text.StringBuilder();
        foreach (var c in pattern)
        {
            builder.Append(c switch
            {
                'n' => number,
                '$' => numberFormat.CurrencySymbol,
                '-' => numberFormat.NegativeSign,
                _ => c.ToString()
            });
        }

        return builder.ToString();
    }

    /// <summary>
    /// Cuts groups from the right and repeats the last size: with [3], "1234567" becomes
    /// "1,234,567", and with [3, 2] it becomes "12,34,567".
    /// </summary>
    private static string Group(string integerPart, int[] groupSizes, string groupSeparator)
    {
        if (groupSizes.Length == 0)
        {
            return integerPart;
        }

        var groups = new List<string>();
        var end = integerPart.Length;
        var sizeIndex = 0;
        while (end > 0)
        {
            var size = groupSizes[sizeIndex];
            // A size of 0, or one that reaches the start, puts all remaining digits in one group.
            if (size <= 0 || size >= end)
            {
                groups.Add(integerPart[..end]);
                break;
            }

            groups.Add(integerPart[(end - size)..end]);
            end -= size;
            sizeIndex = Math.Min(sizeIndex + 1, groupSizes.Length - 1);
        }

        groups.Reverse();
        return string.Join(groupSeparator, groups);
    }

    /// <summary>
    /// Comparing fields is enough only because of normalisation: "1.50" and "1.5" both parse to 15
    /// at -1.
    /// </summary>
    public bool Equals(BigDecimal other) => Mantissa.Equals(other.Mantissa) && Exponent == other.Exponent;

    public override bool Equals(object? obj) => obj is BigDecimal other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Mantissa, Exponent);

    public int CompareTo(BigDecimal other) => Compare(this, other);

    public static implicit operator BigDecimal(int value) => new(value);

    /// <summary>
    /// Takes the shortest decimal text that round-trips the double, so 0.1 becomes exactly 0.1.
    /// </summary>
    public static implicit operator BigDecimal(double value)
    {
        // NaN and infinities have no decimal text.
        if (!double.IsFinite(value))
        {
            throw new OverflowException($"{value} cannot be represented as a {nameof(BigDecimal)}.");
        }

        // "R" gives the shortest text that reads back to the same double, possibly in exponent
        // form such as "1E-07", which Parse accepts.
        return Parse(value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static BigDecimal operator -(BigDecimal value) => new(-value.Mantissa, value.Exponent);

    /// <summary>
    /// Aligns both values to the smaller exponent: 1.5 + 20 is 15 + 2 × 100 = 215 at exponent -1,
    /// which is 21.5.
    /// </summary>
    public static BigDecimal operator +(BigDecimal left, BigDecimal right)
    {
        var exponent = Math.Min(left.Exponent, right.Exponent);
        return new BigDecimal(
            left.Mantissa * BigInteger.Pow(10, left.Exponent - exponent) + right.Mantissa * BigInteger.Pow(10, right.Exponent - exponent),
            exponent);
    }

    public static BigDecimal operator -(BigDecimal left, BigDecimal right) => left + -right;

    /// <summary>
    /// 1.5 × 0.2 is 15 × 2 = 30 at exponent -2, stored as 3 at -1.
    /// </summary>
    public static BigDecimal operator *(BigDecimal left, BigDecimal right) =>
        new(left.Mantissa * right.Mantissa, left.Exponent + right.Exponent);

    public static bool operator ==(BigDecimal left, BigDecimal right) => left.Equals(right);

    public static bool operator !=(BigDecimal left, BigDecimal right) => !left.Equals(right);

    public static bool operator <(BigDecimal left, BigDecimal right) => Compare(left, right) < 0;

    public static bool operator <=(BigDecimal left, BigDecimal right) => Compare(left, right) <= 0;

    public static bool operator >(BigDecimal left, BigDecimal right) => Compare(left, right) > 0;

    public static bool operator >=(BigDecimal left, BigDecimal right) => Compare(left, right) >= 0;
}
