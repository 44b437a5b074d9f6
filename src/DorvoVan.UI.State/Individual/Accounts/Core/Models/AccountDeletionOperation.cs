/*
 * Deletion progress flag, with the Id of the affected account when one is known.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;

public record AccountDeletionOperation(bool Completed, Guid? AccountId = null);
