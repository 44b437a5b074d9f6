/*
 * Carries the id of an account for which a credential token is to be created.
 */
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;

public record CreateCredentialTokenAction
{
	public required Guid AccountId { get; init; }
}
