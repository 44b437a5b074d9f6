namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadTaxActivity;

/// <summary>
/// Fetches the list of tax activity data from the Report API and loads it into the store
/// </summary>
public record LoadTaxActivityRequestAction;
