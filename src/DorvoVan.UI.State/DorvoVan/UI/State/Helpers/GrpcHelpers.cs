using System.Globalization;

using DorvoVan.Grpc.Common;
using DorvoVan.Numerics;
using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;

using ReportServiceDecimal = DorvoVan.UI.API.Clients.ReportService.Decimal;
using ReportServiceTimestamp = DorvoVan.UI.API.Clients.ReportService.Timestamp;
using TransactionsServiceDecimal = DorvoVan.UI.API.Clients.TransactionsService.Decimal;
using TransactionsServiceTimestamp = DorvoVan.UI.API.Clients.TransactionsService.Timestamp;

namespace DorvoVan.UI.State.Helpers;

public static class GrpcHelpers
{
    /// <summary>
    /// Converts <see cref="BigDecimal"/> to <see cref="TransactionsServiceDecimal"/> for Grpc.
    /// </summary>
    public static TransactionsServiceDecimal ConvertToGrpcDecimal(BigDecimal bigDecimalValue)
    {
        return new TransactionsServiceDecimal
        {
            ValueStr = bigDecimalValue.ToString(),
        };
    }

    /// <summary>
    /// Converts <see cref="TransactionsServiceDecimal"/> to <see cref="BigDecimal"/>.
    /// </summary>
    public static BigDecimal ConvertFromGrpcDecimal(TransactionsServiceDecimal value)
    {
        // The string form wins when present and keeps full BigDecimal precision. The units/nanos
        // pair is only used when it is absent.
        if (!string.IsNullOrEmpty(value.ValueStr))
        {
            return value.ValueStr.ParseBigDecimal();
        }

        var units = value.Units;
        var nanos = value.Nanos;
        // Goes through an invariant-culture string so the decimal separator is always "." before
        // ParseBigDecimal.
        return DecimalHelper.CreateDecimal(ref units, ref nanos)
            .ToString(CultureInfo.InvariantCulture).ParseBigDecimal();
    }

    /// <summary>
    /// Converts <see cref="DateTimeOffset"/> to <see cref="TransactionsServiceTimestamp"/> for Grpc.
    /// </summary>
    public static TransactionsServiceTimestamp ConvertToGrpcTimestamp(DateTimeOffset dateTimeOffset)
    {
        // The argument is a millisecond remainder (0–999), not seconds, so multiplying by
        // 1,000,000 gives nanoseconds within 0–999,000,000.
        static int SecondsRemainderToNanoSeconds(double remainder)
        {
            // 1 millisecond = 1_000_000 nanoseconds
            return (int)(remainder * 1_000_000);
        }

        // Precision below a millisecond is dropped here. Example: 1,700,000,000,123 ms gives
        // Seconds 1,700,000,000 and Nanos 123,000,000.
        var unixTimestampMilliseconds = dateTimeOffset.ToUnixTimeMilliseconds();
        var seconds = unixTimestampMilliseconds / 1_000;
        // For dates before 1970 the remainder is negative, so Nanos comes out negative.
        var nanoSeconds = SecondsRemainderToNanoSeconds(unixTimestampMilliseconds % 1_000);
        return new TransactionsServiceTimestamp()
        {
            Seconds = seconds,
            Nanos = nanoSeconds,
        };
    }

    /// <summary>
    /// Converts <see cref="TransactionsServiceTimestamp"/> to <see cref="DateTimeOffset"/>.
    /// Purposely does not support nanosecond conversion.
    /// </summary>
    public static DateTimeOffset ConvertFromGrpcTimestamp(TransactionsServiceTimestamp timestamp)
    {
        // Nanos is ignored, so a round trip through ConvertToGrpcTimestamp drops the milliseconds.
        return DateTimeOffset.FromUnixTimeMilliseconds(timestamp.Seconds * 1_000);
    }

    /// <summary>
    /// Converts <see cref="BigDecimal"/> to <see cref="ReportServiceDecimal"/> for Grpc.
    /// </summary>
    public static ReportServiceDecimal ConvertToReportServiceGrpcDecimal(this BigDecimal value)
    {
        return new ReportServiceDecimal
        {
            ValueStr = value.ToString(),
        };
    }

    /// <summary>
    /// Converts <see cref="ReportServiceDecimal"/> to <see cref="BigDecimal"/>.
    /// </summary>
    public static BigDecimal ConvertFromReportServiceGrpcDecimal(this ReportServiceDecimal value)
    {
        // Same precedence as ConvertFromGrpcDecimal, but for the report-service message type.
        if (!string.IsNullOrEmpty(value.ValueStr))
        {
            return value.ValueStr.ParseBigDecimal();
        }

        var units = value.Units;
        var nanos = value.Nanos;
        return DecimalHelper.CreateDecimal(ref units, ref nanos)
            .ToString(CultureInfo.InvariantCulture).ParseBigDecimal();
    }

    /// <summary>
    /// Converts <see cref="DateTimeOffset"/> to <see cref="ReportServiceTimestamp"/> for Grpc.
    /// </summary>
    public static ReportServiceTimestamp ConvertToReportServiceGrpcTimestamp(this DateTimeOffset dateTimeOffset)
    {
        // Same millisecond-to-nanosecond step as ConvertToGrpcTimestamp, applied to the
        // report-service timestamp.
        static int SecondsRemainderToNanoSeconds(double remainder)
        {
            // 1 millisecond = 1_000_000 nanoseconds
            return (int)(remainder * 1_000_000);
        }

        var unixTimestampMilliseconds = dateTimeOffset.ToUnixTimeMilliseconds();
        var seconds = unixTimestampMilliseconds / 1_000;
        var nanoSeconds = SecondsRemainderToNanoSeconds(unixTimestampMilliseconds % 1_000);
        return new ReportServiceTimestamp()
        {
            Seconds = seconds,
            Nanos = nanoSeconds,
        };
    }

    /// <summary>
    /// Converts <see cref="ReportServiceTimestamp"/> to <see cref="DateTimeOffset"/>.
    /// Purposely does not support nanosecond conversion.
    /// </summary>
    public static DateTimeOffset ConvertFromReportServiceGrpcTimestamp(this ReportServiceTimestamp timestamp)
    {
        // Whole seconds only, so any milliseconds carried in Nanos are lost.
        return DateTimeOffset.FromUnixTimeMilliseconds(timestamp.Seconds * 1_000);
    }
}
