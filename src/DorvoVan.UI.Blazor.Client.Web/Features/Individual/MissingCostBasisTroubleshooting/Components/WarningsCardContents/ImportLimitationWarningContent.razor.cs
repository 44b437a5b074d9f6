/*
 * Shows an import-limitation warning by narrowing the shared Warning to an ImportLimitationWarning
 * for the markup to read.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;

public partial class ImportLimitationWarningContent : WarningCardContentBase
{
	/// <summary>
	/// Null when Warning is any other warning type.
	/// </summary>
	private ImportLimitationWarning? ImportLimitationWarning =>
		Warning as ImportLimitationWarning;
}
