using System.Collections.Immutable;
using DorvoVan.Messaging.TransactionsService.Enums;

namespace DorvoVan.UI.Common.Messaging.Import;

public static class Constants
{
    /// <summary>
    /// States of an import that is still running or waits on the user; a token in one of them
    /// keeps its import group open.
    /// </summary>
    public static readonly IImmutableSet<ImportState> ActiveStates = ImmutableHashSet.Create(
        ImportState.Created,
        ImportState.AwaitingImport,
        ImportState.Importing,
        ImportState.Analyzing,
        ImportState.AwaitingResponse,
        ImportState.Merging,
        ImportState.FeaturesCreated,
        ImportState.TransactionsStaged,
        ImportState.FeatureUpdated,
        ImportState.TransactionsMerged);

    /// <summary>
    /// States in which an import has finished, well or not.
    /// </summary>
    public static readonly IImmutableSet<ImportState> EndStates = ImmutableHashSet.Create(
        ImportState.Abandoned,
        ImportState.Cancelled,
        ImportState.Failed,
        ImportState.Success,
        ImportState.NotChanged);
}
