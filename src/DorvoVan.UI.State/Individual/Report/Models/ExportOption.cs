/*
 * Pairs an export option's numeric value with the text shown for it.
 */
using DorvoVan.UI.State.Features.Individual.Report.Enums;

namespace DorvoVan.UI.State.Features.Individual.Report.Models;

public record ExportOption
{
    public int Value { get; init; }
    public string DisplayName { get; init; } = string.Empty;
}
