/*
 * Carries no data, so a failed request is signalled by its type alone.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadMissingBasisWarnings;

public record LoadMissingBasisWarningsRequestFailed;
