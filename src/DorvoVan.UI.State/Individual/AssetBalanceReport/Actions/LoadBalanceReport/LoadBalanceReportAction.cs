/*
 * Starts a load of the asset balance report for one individual. The DependsOn attributes tie it to
 * the IndividualId and Accounts values, the dictionary itself is discarded, and InitialLoad flags
 * the first load.
 */
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using System.Collections.Immutable;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReport;

public record LoadBalanceReportAction(
   [DependsOn(nameof(IndividualId))] Guid IndividualId,
   [DependsOn("Accounts")] IImmutableDictionary<Guid, Account> _) : ILoadAction<AssetBalanceReportState>
{
   public bool InitialLoad { get; init; }
}
