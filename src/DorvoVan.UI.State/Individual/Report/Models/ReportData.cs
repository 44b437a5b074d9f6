/*
 * Holds one individual report as an immutable record: nullable money totals as BigDecimal,
 * transaction counts, the year, calculation method and status, chart and overview values, and the
 * download options grouped by category. It also carries a LoadingValue through ILoadable. Every
 * property is init-only, so changes produce a new copy via `with`.
 */
using System;
using System.Collections.Immutable;
using DorvoVan.Numerics;
using DorvoVan.UI.State.Features.Individual.Report.Enums;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record ReportData : ILoadable
{
    public Guid Id { get; init; }

    public BigDecimal? CapitalGainsTotal { get; init; }

    public BigDecimal? PotentialReportImpactTotal { get; init; }

    public BigDecimal? IncomeTotal { get; init; }

    public int Year { get; init; }

    public bool RequiresPurchase { get; init; }

    /// <summary>
    /// Falls back to one year when the initializer leaves it unset.
    /// </summary>
    public TimePeriod SelectedTimePeriod { get; init; } = TimePeriod.OneYear;

    /// <summary>
    /// Starts as a fresh instance, so readers never see null here.
    /// </summary>
    public OverviewValues OverviewValues { get; init; } = new();

    public ChartValues ChartValues { get; init; } = new();

    public int TotalTxCount { get; init; }

    /// <summary>
    /// These counts are nullable, unlike TotalTxCount, so an absent value stays distinct from zero.
    /// </summary>
    public int? TradeCount { get; init; }

    public int? IncomingCount { get; init; }

    public int? OutgoingCount { get; init; }

    public CalculationMethod CalculationMethod { get; init; }

    public ReportStatus ReportStatus { get; init; }

    /// <summary>
    /// Starts empty rather than null, so lookups and enumeration work before any categories are
    /// filled in.
    /// </summary>
    public IImmutableDictionary<ReportDownloadCategory, IImmutableSet<ReportDownloadOption>> CategoryReports { get; init; } =
        ImmutableDictionary<ReportDownloadCategory, IImmutableSet<ReportDownloadOption>>.Empty;

    public LoadingValue LoadingValue { get; init; }

    public int? SkippedTxCount { get; init; }

    public int? UnknownTxCount { get; init; }

    /// <summary>
    /// Compile-time string constants nested under the record, so callers can match datasets by
    /// these fixed keys.
    /// </summary>
    public static class DatasetIds
    {
        public const string CapitalGains = "capitalGains";
        public const string TotalValue = "totalValue";
        public const string CostBasis = "costBasis";
        public const string RealizedGains = "realizedGains";
    }
}
