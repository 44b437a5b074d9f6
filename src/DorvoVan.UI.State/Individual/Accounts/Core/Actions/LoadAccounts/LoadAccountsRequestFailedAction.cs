/*
 * Carries no data; only its type marks a failure.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadAccounts;

public record LoadAccountsRequestFailedAction
{
}
