namespace DorvoVan.Messaging.TransactionsService.Enums;

/// <summary>
/// State of an import token. Values 0–14 keep the numbers and order of the transactions-service
/// API enum, because tokens loaded over the API are cast to this enum. The other names are the
/// spellings the client code uses for the same states.
/// </summary>
public enum ImportState
{
    Created = 0,
    AwaitingImport = 1,
    Importing = 2,
    Analyzing = 3,
    AwaitingResponse = 4,
    Merging = 5,
    Abandoned = 6,
    Cancelled = 7,
    Failed = 8,
    Success = 9,
    NotChanged = 10,
    FeaturesCreated = 11,
    TransactionsStaged = 12,
    FeatureUpdated = 13,
    TransactionsMerged = 14,

    /// <summary>The import waits for the user to supply data (shown as "Required Data").</summary>
    CompleteDataPending = AwaitingResponse,

    /// <summary>A token waiting on the user, replayed when its account is selected.</summary>
    Active = AwaitingResponse,

    /// <summary>Shown as "Abandoned".</summary>
    CancellationCompleted = Abandoned,

    /// <summary>Shown as "Cancelled".</summary>
    CancellationPending = Cancelled,
    Canceled = Cancelled,

    Error = Failed,
    ImportError = Failed,

    Completed = Success,
    Complete = Success,
    COMPLETED = Success,
    Imported = Success,
    Automatic = Success,
    Inactive = Success,

    NoNewData = NotChanged,

    /// <summary>Progress information about the import's features.</summary>
    TaskInfo = FeatureUpdated,
}
