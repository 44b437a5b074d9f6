/*
 * Empty action dispatched when looking up an individual by email fails.
 */
using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.SelectIndividual;

[ExcludeFromCodeCoverage]
public record SelectIndividualActionRequestFailed
{
}
