
namespace DorvoVan.UI.API.Clients.BillingService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum StatusCode
    {

        [System.Runtime.Serialization.EnumMember(Value = @"OK")]
        OK = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Cancelled")]
        Cancelled = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"InvalidArgument")]
        InvalidArgument = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"DeadlineExceeded")]
        DeadlineExceeded = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"NotFound")]
        NotFound = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"AlreadyExists")]
        AlreadyExists = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"PermissionDenied")]
        PermissionDenied = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"ResourceExhausted")]
        ResourceExhausted = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"FailedPrecondition")]
        FailedPrecondition = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"Aborted")]
        Aborted = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"OutOfRange")]
        OutOfRange = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"Unimplemented")]
        Unimplemented = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"Internal")]
        Internal = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"Unavailable")]
        Unavailable = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"DataLoss")]
        DataLoss = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"Unauthenticated")]
        Unauthenticated = 16,
    }
}
