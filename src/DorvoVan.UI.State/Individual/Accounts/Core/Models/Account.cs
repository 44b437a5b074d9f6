/*
 * Local account record whose CompareTo orders accounts by name, breaking ties by Id. The static
 * Manual property builds the built-in manual account.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;

public record Account : IComparable<Account>, ILoadable {
	public static readonly Guid ManualAccountId = Guid.Empty;
	public Guid Id { get; init; }
	public int PlatformId { get; init; }
	public string? Name { get; init; }
	public DateTimeOffset? Created { get; init; }
	public ImportAuthUrl? OAuthImportAuthUrl { get; init; }
	public LoadingValue LoadingValue { get; init; }
	public Guid? ParentAccountId { get; init; }
	public IImmutableList<Guid> ChildAccountIds { get; init; } = ImmutableList<Guid>.Empty;
	public ImportToken? LastImportToken { get; init; }

	/// <summary>
	/// Unnamed accounts sort before named ones, and a null other sorts first. For example, "A"
	/// comes before "B", and two unnamed accounts fall back to Id order.
	/// </summary>
	public int CompareTo(Account? other) {
		if (other?.Name is null) {
			// When other has no name, the comparison returns 1 unless both names are null, in
			// which case the Ids decide.
			return other is not null && Name is null ? Id.CompareTo(other.Id) : 1;
		}

		if (Name is null) {
			return -1;
		}

		if (other.Name == Name) {
			return Id.CompareTo(other.Id);
		}

		return Name.CompareTo(other.Name);
	}

	/// <summary>
	/// Each access builds a new instance whose Id is Guid.Empty, matching ManualAccountId.
	/// </summary>
	public static Account Manual
		=> new() {
			Id = ManualAccountId,
			Name = "Manual",
			PlatformId = 1001
		};
}
