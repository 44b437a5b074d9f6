/*
 * Empty action record with no data; only its type can be matched.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.ExchangeOAuthCode;

public record ExchangeOAuthCodeAction
{
}
