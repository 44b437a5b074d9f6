/*
 * Holds the OAuth import URL returned for one account.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;

public record LoadImportAuthUrlAction
{
    public Guid? AccountId { get; init; }
    public string? Url { get; init; }
}
