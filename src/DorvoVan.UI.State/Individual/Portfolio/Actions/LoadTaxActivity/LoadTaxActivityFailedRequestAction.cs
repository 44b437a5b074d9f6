namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadTaxActivity;

/// <summary>
/// Signals that fetching the tax activity data failed
/// </summary>
public record LoadTaxActivityFailedRequestAction;
