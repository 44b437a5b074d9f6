/*
 * Carries one init-only formatted balance string as a form model.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Components.MissingCostBasis;

public class MissingCostBasisFormModel
{
	public string Balance { get; init; }
}
