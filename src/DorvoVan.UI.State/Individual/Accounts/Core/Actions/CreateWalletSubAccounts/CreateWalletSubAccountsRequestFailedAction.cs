namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;

// Action to dispatch when API request to create wallet sub accounts fails
public record CreateWalletSubAccountsRequestFailedAction
{
	/// <summary>
	/// Its reducer marks the parent loaded again, so the spinner started by the request clears even
	/// though nothing was added.
	/// </summary>
	public required Guid ParentAccountId { get; init; }
}
