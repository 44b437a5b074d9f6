using DorvoVan.UI.API.Clients.ReportService;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;

namespace DorvoVan.UI.State.Features.Individual.Portfolio.Actions.LoadAssetHoldings;

/// <summary>
/// Action to request the loading of asset holdings
/// </summary>
public record LoadAssetHoldingsRequestAction
{
	public string? Asset { get; init; }

	/// <summary>
	/// The AllAccountsOption value is sent to the API as null.
	/// </summary>
	public Guid? PlatformAccountId { get; init; }

	/// <summary>
	/// When null, the API receives no sort direction.
	/// </summary>
	public SortOrder? SortByMarketValue { get; init; }

	/// <summary>
	/// Window start position of records to be loaded
	/// </summary>
	public int StartIndex { get; init; }

	/// <summary>
	/// Number of item records to load from start index
	/// </summary>
	public int ItemCount { get; init; } = 10;

	/// <summary>
	/// Flag that determines whether ItemCount matches AssetHoldingsModel.Entries.Count() on success.
	/// If it does we will clear entries to remove record fragmentation
	/// </summary>
	public bool ClearItems { get; init; } = true;

	/// <summary>
	/// Flag that determine if this request loads asynchronously without affecting currently initialized entries
	/// </summary>
	public bool SilentLoad { get; init; } = false;
}
