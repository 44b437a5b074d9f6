namespace DorvoVan.UI.State.Features.Individual.Portfolio.Enums;

public enum TimePeriod
{
    /// <summary>
    /// Only Day is selectable for now.
    /// </summary>
    Day,

    // we don't allow the following options to be selectable yet
    Week,
    Month,
    Year,
    AllTime
}
