namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Keys of the extra data attached to a logged or reported event.
/// </summary>
public enum LogEventDataLabel
{
    AccountId,
    AdminEmailAddress,
    AdminId,
    AdminName,
    ComponentName,
    CurrentUrl,
    CustomerIdentifier,
    ErrorCode,
    IndividualId,
    RequestContent,
    RequestData,
    RequestPath,
    Url,
    UserAgent,
    UserEmail,
    UserId,

    Useragent = UserAgent
}
