/*
 * A request record that carries an account's credential tokens, import method and optional import
 * start date to its handler, and reports a boolean outcome back through Result.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;

/// <summary>
/// Action to request storing credential tokens for an account.
/// </summary>
public record CreateCredentialTokenActionRequest : IActionResult<bool>
{
	public required Guid AccountId { get; init; }
	public ImportMethodType ImportMethod { get; init; }
	public IImmutableList<CredentialToken> CredentialTokens { get; init; } = ImmutableList<CredentialToken>.Empty;
	public bool ValidateCredentials { get; init; }
	public DateTimeOffset? ImportStartDate { get; init; }

	/// <summary>
	/// Each instance gets its own completion source, so the sender can await the outcome of this
	/// request.
	/// </summary>
	public TaskCompletionSource<bool> Result { get; init; } = new();
}
