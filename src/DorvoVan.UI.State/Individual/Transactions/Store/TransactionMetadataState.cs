/*
 * Holds three sets of transaction metadata: portfolio data, row numbers and type counts. Each set
 * has its own loading value, so each can be loaded and tracked on its own. The record is immutable
 * and changes only through init-only properties or with-expressions. A collection that is never
 * assigned starts empty rather than null.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

public record TransactionMetadataState
{
    #region Properties

    /// <summary>
    /// Keyed by long. It defaults to an empty dictionary through the backing field.
    /// </summary>
    public IImmutableDictionary<long, TransactionPortfolioData> TransactionPortfolioData
    {
        get => transactionPortfolioData;
        init => transactionPortfolioData = value;
    }

    public IImmutableDictionary<long, int> TransactionRowNumbers
    {
        get => transactionRowNumbers;
        init => transactionRowNumbers = value;
    }

    public TransactionTypeCounts TransactionTypeCounts
    {
        get => transactionTypeCounts;
        init => transactionTypeCounts = value;
    }

    public LoadingValue TransactionPortfolioDataLoadingValue
    {
        get => transactionPortfolioDataLoadingValue;
        init => transactionPortfolioDataLoadingValue = value;
    }

    public LoadingValue TransactionTypeCountsLoadingValue
    {
        get => transactionTypeCountsLoadingValue;
        init => transactionTypeCountsLoadingValue = value;
    }

    public LoadingValue TransactionRowNumberLoadingValue
    {
        get => transactionRowNumberLoadingValue;
        init => transactionRowNumberLoadingValue = value;
    }

    #endregion

    /// <summary>
    /// Each access builds a new instance. The collections keep their empty field defaults, and all
    /// three loading values are set explicitly to Unloaded.
    /// </summary>
    public static TransactionMetadataState Empty => new()
    {
        TransactionPortfolioDataLoadingValue = LoadingValue.Unloaded,
        TransactionTypeCountsLoadingValue = LoadingValue.Unloaded,
        TransactionRowNumberLoadingValue = LoadingValue.Unloaded
    };

    #region Fields

    /// <summary>
    /// The initializer runs only for new instances. A with-expression copies the field from the
    /// source record instead.
    /// </summary>
    private readonly IImmutableDictionary<long, TransactionPortfolioData> transactionPortfolioData =
        ImmutableDictionary<long, TransactionPortfolioData>.Empty;

    private readonly IImmutableDictionary<long, int> transactionRowNumbers = ImmutableDictionary<long, int>.Empty;

    /// <summary>
    /// Each newly constructed instance gets its own TransactionTypeCounts object rather than a
    /// shared one.
    /// </summary>
    private readonly TransactionTypeCounts transactionTypeCounts = new();

    /// <summary>
    /// There is no initializer, so this holds the default LoadingValue unless it is assigned; Empty
    /// assigns Unloaded.
    /// </summary>
    private readonly LoadingValue transactionPortfolioDataLoadingValue;

    private readonly LoadingValue transactionTypeCountsLoadingValue;

    private readonly LoadingValue transactionRowNumberLoadingValue;

    #endregion
}
