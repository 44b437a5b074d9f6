/*
 * Holds the tax years, asset ids and classifications offered for filtering transactions. A single
 * loading value covers all three. Implementing ILoadable lets the state be reset to empty through
 * Unload.
 */
using System.Collections.Immutable;
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public record TransactionsFilterDataState : ILoadable<TransactionsFilterDataState>
{
    #region Properties

    public IImmutableSet<int> TaxYears
    {
        get => taxYears;
        init => taxYears = value;
    }

    public IImmutableSet<string> AssetIds
    {
        get => assetIds;
        init => assetIds = value;
    }

    public IImmutableSet<Classification> Classifications
    {
        get => classifications;
        init => classifications = value;
    }

    public LoadingValue LoadingValue
    {
        get => loadingValue;
        init => loadingValue = value;
    }

    #endregion

    /// <summary>
    /// Throws away every set and returns a new Empty instance instead of changing only the loading
    /// value.
    /// </summary>
    public TransactionsFilterDataState Unload() => Empty;

    public static TransactionsFilterDataState Empty => new()
    {
        LoadingValue = LoadingValue.Unloaded
    };

    #region Fields

    /// <summary>
    /// These are hash sets, so duplicate values collapse to one entry and insertion order is not
    /// kept.
    /// </summary>
    private readonly IImmutableSet<int> taxYears = ImmutableHashSet<int>.Empty;

    private readonly IImmutableSet<string> assetIds = ImmutableHashSet<string>.Empty;

    private readonly IImmutableSet<Classification> classifications = ImmutableHashSet<Classification>.Empty;

    /// <summary>
    /// Holds the default LoadingValue unless it is assigned; Empty sets it to Unloaded.
    /// </summary>
    private readonly LoadingValue loadingValue;

    #endregion
}
