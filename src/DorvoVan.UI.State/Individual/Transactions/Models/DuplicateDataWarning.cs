/*
 * Describes a low-severity modal warning about a duplicate import of the file named in FileName.
 * Its display name is built from that file name, and DuplicateImports groups the affected import
 * detail ids by platform account.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Enums;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Models;

public record DuplicateDataWarning : IWarning
{
    public WarningSeverity Severity { get; init; } = WarningSeverity.Low;
    public DisplayType DisplayType { get; init; } = DisplayType.Modal;
    public IconType IconType => IconType.MoveTransactionIcon;
    public string DisplayName => $"Duplicate Import: {FileName}";
    public string Id { get; init; } = string.Empty;

    /// <summary>
    /// If FileName is left null, string interpolation renders it as empty text, so the display name
    /// ends after "Duplicate Import: ".
    /// </summary>
    public string FileName { get; init; } = null!;
    public ImmutableHashSet<DuplicateImport> DuplicateImports { get; set; } = ImmutableHashSet<DuplicateImport>.Empty;
}
