/*
 * Carries the edited settings form values and an awaitable outcome for one save.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Actions.SaveSettings;

public record SaveSettingsActionRequest : IActionResult<ActionResult>
{
    public string TimeZoneValue { get; init; } = string.Empty;
    public int CountryValue { get; init; }
    public int FiatCurrencyValue { get; init; }
    public int? FrozenReportYear { get; init; }
    /// <summary>
    /// Because it is init, a caller may supply its own completion source; otherwise a new one is
    /// created.
    /// </summary>
    public TaskCompletionSource<ActionResult> Result { get; init; } = new();
}
