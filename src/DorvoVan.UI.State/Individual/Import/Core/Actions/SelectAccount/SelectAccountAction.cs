/*
 * Selects an account by id; a null Id means no account is selected.
 */
namespace DorvoVan.UI.State.Features.Individual.Import.Core.Actions.SelectAccount;

public record SelectAccountAction
{
    public Guid? Id { get; init; }
}
