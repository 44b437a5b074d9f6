/*
 * Request record that names the asset whose missing-basis warnings are wanted.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;

public record LoadMissingBasisWarningsActionRequest
{
    public required string AssetId { get; init; }
}
