/*
 * Shows an empty-platform-account warning and lets the user jump to the import page. It narrows
 * the shared Warning to an EmptyPlatformAccountWarning and derives the platform account id from
 * it. That id is then used to look up the matching account in the loaded accounts state. A
 * consolidated warning changes only the button label, not the navigation target.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.MissingCostBasisTroubleshooting.Components.WarningsCardContents;

public partial class EmptyPlatformContent : WarningCardContentBase
{
	[Inject] public required NavigationManager Navigator { get; set; }
	[Inject] public required IStateLoader<AccountsState> AccountsState { get; set; }

	/// <summary>
	/// Null when Warning holds any other warning type, which makes every property below it null or
	/// false.
	/// </summary>
	private EmptyPlatformAccountWarning? EmptyPlatformAccountWarning =>
		Warning as EmptyPlatformAccountWarning;

	private Guid? PlatformAccountId => EmptyPlatformAccountWarning?.PlatformAccountId;

    /// <summary>
    /// A null count makes the lifted comparison false, so only a positive count marks the warning
    /// as consolidated.
    /// </summary>
    private bool ConsolidatedWarning => EmptyPlatformAccountWarning?.ConsolidatedWarningCount > 0;

	/// <summary>
	/// The ContainsKey check keeps the indexer from throwing when the account is not in the loaded
	/// accounts, so an unknown or missing id gives null.
	/// </summary>
	private Account? Account => PlatformAccountId != null &&
	                            AccountsState.Value.Accounts.ContainsKey((Guid)PlatformAccountId)
		? AccountsState.Value.Accounts[(Guid)PlatformAccountId]
		: null;

    private string NavigateToText => ConsolidatedWarning ? "Go To Import" : "Go to Account";

	private void GoToAccount()
	{
		// If the warning is absent, the interpolated id is null and renders as nothing, leaving
		// accountId without a value.
		Navigator.NavigateTo(
			$"/individual/import?accountId={EmptyPlatformAccountWarning?.PlatformAccountId}");
	}
}
