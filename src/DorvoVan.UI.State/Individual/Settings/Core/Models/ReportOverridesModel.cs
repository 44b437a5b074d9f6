/*
 * Holds report overrides: an optional year, a calculation method and five taxability flags, all
 * false by default.
 */
using DorvoVan.UI.State.Abstractions;

// ReSharper disable once CheckNamespace

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

public record ReportOverridesModel
{
    public int? Year { get; init; }
    /// <summary>
    /// Starts as an empty method, not null.
    /// </summary>
    public CalculationMethod CalculationMethod { get; init; } = new();
    public bool AreGiftsTaxable { get; init; }
    public bool AreAirdropsTaxable { get; init; }
    public bool AreForksTaxable { get; init; }
    public bool IsMiningIncomeTaxable { get; init; }
    public bool IsBridgeTaxable { get; init; }
}
