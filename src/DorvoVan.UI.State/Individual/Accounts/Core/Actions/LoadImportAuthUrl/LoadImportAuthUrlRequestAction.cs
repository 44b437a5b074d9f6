/*
 * Asks for an account's OAuth import URL from a start date.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.LoadImportAuthUrl;

public record LoadImportAuthUrlRequestAction
{
    public Guid? AccountId { get; init; }
    public DateTimeOffset? ImportStartDate { get; init; }
}
