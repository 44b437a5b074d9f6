/*
 * Loadable holder for an import authorization URL, which stays null until loading has finished.
 */
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;

public record ImportAuthUrl : ILoadable {
	public string? Url { get; init; }
	public LoadingValue LoadingValue { get; init; }
}
