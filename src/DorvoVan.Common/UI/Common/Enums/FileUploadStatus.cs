namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Progress of a file upload; the other names are spellings of the same states.
/// </summary>
public enum FileUploadStatus
{
    NotStarted,
    Uploading,
    UploadSuccess,
    UploadError,
    ImportAlreadyInProgress,
    UploadCanceled,

    Uploaded = UploadSuccess,
    Completed = UploadSuccess,
    UploadFailed = UploadError,
    UploadFailedInProgress = ImportAlreadyInProgress
}
