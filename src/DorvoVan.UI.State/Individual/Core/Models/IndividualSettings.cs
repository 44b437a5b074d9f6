/*
 * Immutable record holding an individual's identity and display preferences; the parameterless
 * constructor starts the culture at the invariant culture and both name parts at empty strings,
 * while the id, user id, currency and time zone keep their defaults unless an initializer sets
 * them.
 */
using System.Globalization;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using TimeZone = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.TimeZone;

namespace DorvoVan.UI.State.Features.Individual.Core.Models;

public record IndividualSettings
{
    public Guid IndividualId { get; init; }
    public string IndividualUserId { get; init; }
    public FiatCurrency FiatCurrency { get; init; }
    public TimeZone TimeZone { get; init; }
    public CultureInfo CultureInfo { get; init; }
    public string FirstName { get; init; }
    public string LastName { get; init; }

    public IndividualSettings()
    {
        CultureInfo = CultureInfo.InvariantCulture;
        FirstName = string.Empty;
        LastName = string.Empty;
    }
}
