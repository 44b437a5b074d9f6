/*
 * Asks the effect to save an individual's report overrides; callers await Result to learn whether
 * the save succeeded.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.UpdateReportOverrides;

public record UpdateReportOverridesActionRequest(
    Guid IndividualId,
    ReportOverridesModel ReportOverridesModel,
    int? Year) : IActionResult<bool>
{
    public TaskCompletionSource<bool> Result { get; init; } = new();
}
