using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace DorvoVan.UI.API.Clients.FileImporterService;

#pragma warning restore 1591

[GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public enum StatusCode
{
    [EnumMember(Value = "OK")]
    OK = 0,

    [EnumMember(Value = "Cancelled")]
    Cancelled = 1,

    [EnumMember(Value = "Unknown")]
    Unknown = 2,

    [EnumMember(Value = "InvalidArgument")]
    InvalidArgument = 3,

    [EnumMember(Value = "DeadlineExceeded")]
    DeadlineExceeded = 4,

    [EnumMember(Value = "NotFound")]
    NotFound = 5,

    [EnumMember(Value = "AlreadyExists")]
    AlreadyExists = 6,

    [EnumMember(Value = "PermissionDenied")]
    PermissionDenied = 7,

    [EnumMember(Value = "ResourceExhausted")]
    ResourceExhausted = 8,

    [EnumMember(Value = "FailedPrecondition")]
    FailedPrecondition = 9,

    [EnumMember(Value = "Aborted")]
    Aborted = 10,

    [EnumMember(Value = "OutOfRange")]
    OutOfRange = 11,

    [EnumMember(Value = "Unimplemented")]
    Unimplemented = 12,

    [EnumMember(Value = "Internal")]
    Internal = 13,

    [EnumMember(Value = "Unavailable")]
    Unavailable = 14,

    [EnumMember(Value = "DataLoss")]
    DataLoss = 15,

    [EnumMember(Value = "Unauthenticated")]
    Unauthenticated = 16
}
