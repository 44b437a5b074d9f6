/*
 * Result action that carries the report's asset ids, in response order, and is empty by default.
 */
using System.Collections.Immutable;
namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportAssets;

public record LoadBalanceReportAssetsAction
{
   public ImmutableList<string> AssetIds { get; init; } = ImmutableList<string>.Empty;
}
