/*
 * Registers a Fluxor feature that starts from an empty classify state, and defines that state as
 * an immutable record. The record holds the transaction selection, unstaged classifications keyed
 * by transaction id, and loading values for save, merge and bulk-ignore requests.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using DorvoVan.TransactionModel;
using DorvoVan.UI.Infrastructure;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Classify.Store;

public class ClassifyFeature : Feature<ClassifyState>
{
  public override string GetName() => "Individual - Classify";

  protected override ClassifyState GetInitialState() => ClassifyState.Empty;
}

public record ClassifyState
{
  /// <summary>
  /// Unload returns this same instance, and its loading values and action bar id keep their
  /// defaults.
  /// </summary>
  public static ClassifyState Empty = new()
  {
    SelectAllToggled = false,
    SelectedTransactionIds = ImmutableHashSet<long>.Empty,
    ExcludedTransactionIds = ImmutableHashSet<long>.Empty,
    UnstagedClassificationsByTransactionId =
      ImmutableDictionary<long, Classification>.Empty,
  };

  public IImmutableDictionary<long, Classification>
    UnstagedClassificationsByTransactionId { get; init; } =
    ImmutableDictionary<long, Classification>.Empty;

  public LoadingValue SaveClassificationRequestLoadingValue { get; init; }

  public LoadingValue MergeTransactionsLoadingValue { get; init; }

  public LoadingValue BulkUpdateTransactionIgnoredLoadingValue { get; init; }

  public bool SelectAllToggled { get; init; }

  public ClassifyState Unload() => Empty;

  public Guid? BulkTransactionActionsActionBarId { get; set; }

  public IImmutableSet<long> SelectedTransactionIds { get; init; } =
    ImmutableHashSet<long>.Empty;

  public IImmutableSet<long> ExcludedTransactionIds { get; init; } =
    ImmutableHashSet<long>.Empty;

  /// <summary>
  /// Bulk mode is on when select-all is toggled or any id is selected. For example, a false toggle
  /// with ids {5} gives true, and a false toggle with no ids gives false.
  /// </summary>
  public bool IsBulkClassifyMode =>
    SelectAllToggled || SelectedTransactionIds.Any();
}
