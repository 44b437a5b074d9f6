
namespace DorvoVan.UI.API.Clients.AssetService
{
    /// <summary>Enum AssetType</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum AssetType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"ERC20")]
        ERC20 = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"ERC721")]
        ERC721 = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"ERC1155")]
        ERC1155 = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"SLP_TOKEN")]
        SLP_TOKEN = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"SLP_NFT")]
        SLP_NFT = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"CARDANO_NATIVE_ASSET")]
        CARDANO_NATIVE_ASSET = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"CARDANO_NFT")]
        CARDANO_NFT = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"RIPPLE_TOKEN")]
        RIPPLE_TOKEN = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"RIPPLE_NFT")]
        RIPPLE_NFT = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"NATIVE")]
        NATIVE = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"ALGORAND_TOKEN")]
        ALGORAND_TOKEN = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"ALGORAND_NFT")]
        ALGORAND_NFT = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"TRON_TRC10")]
        TRON_TRC10 = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"TRON_TRC20")]
        TRON_TRC20 = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"TRON_TRC721")]
        TRON_TRC721 = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"UNIVERSAL_FUNGIBLE_TOKEN")]
        UNIVERSAL_FUNGIBLE_TOKEN = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"UNIVERSAL_NON_FUNGIBLE_TOKEN")]
        UNIVERSAL_NON_FUNGIBLE_TOKEN = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"UNIVERSAL_MULTI_TOKEN")]
        UNIVERSAL_MULTI_TOKEN = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"BRC20")]
        BRC20 = 19,

    }
}

namespace DorvoVan.UI.API.Clients.ApiImporterService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ErrorDescriptor 
    {
        [Newtonsoft.Json.JsonProperty("code", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Code { get; set; }

        [Newtonsoft.Json.JsonProperty("errorDescription", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ErrorDescription { get; set; }

        [Newtonsoft.Json.JsonProperty("httpCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public HttpStatusCode HttpCode { get; set; }

        [Newtonsoft.Json.JsonProperty("grpcCode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public StatusCode GrpcCode { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ErrorModel 
    {
        [Newtonsoft.Json.JsonProperty("localizedMessage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocalizedMessage { get; set; }

        [Newtonsoft.Json.JsonProperty("internalMessage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InternalMessage { get; set; }

        [Newtonsoft.Json.JsonProperty("descriptor", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ErrorDescriptor Descriptor { get; set; }

        [Newtonsoft.Json.JsonProperty("errorReasons", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ErrorModel> ErrorReasons { get; set; }

    }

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

    /// <summary>HTTP status of an error (integer enum; only the statuses the services answer with are named).</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum HttpStatusCode
    {
        _400 = 400,

        _401 = 401,

        _402 = 402,

        _403 = 403,

        _404 = 404,

        _408 = 408,

        _409 = 409,

        _429 = 429,

        _500 = 500,

        _501 = 501,

        _502 = 502,

        _503 = 503,

        _504 = 504,

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class InitializeImportCommand 
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class InitializeVoyagerImportCommand 
    {
        [Newtonsoft.Json.JsonProperty("lastPhoneDigits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LastPhoneDigits { get; set; }

        [Newtonsoft.Json.JsonProperty("zipCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ZipCode { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class OAuthState 
    {
        [Newtonsoft.Json.JsonProperty("individualId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid IndividualId { get; set; }

        [Newtonsoft.Json.JsonProperty("platformAccountId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid PlatformAccountId { get; set; }

        [Newtonsoft.Json.JsonProperty("platformId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PlatformId { get; set; }

        [Newtonsoft.Json.JsonProperty("importStartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ImportStartDate { get; set; }

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class SaveOAuthTokensCommand 
    {
        [Newtonsoft.Json.JsonProperty("state", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty("code", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Code { get; set; }

    }

}

namespace DorvoVan.UI.API.Clients.Exceptions
{
    /// <summary>Exception thrown when an unexpected response was received from the backend. Inspect <see cref="ApiException.StatusCode"/> and <see cref="ApiException.Response"/> for details.</summary>
    public class ApiException : System.Exception
    {
        /// <summary>Gets the status code returned by the backend.</summary>
        public int StatusCode { get; }

        /// <summary>Gets the raw response returned by the backend.</summary>
        public string Response { get; }

        /// <summary>Gets the headers returned along with this response.</summary>
        public System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> ResponseHeaders { get; }

        /// <summary>Gets the URI for the endpoint used.</summary>
        public System.Uri RequestUri { get; }

        /// <summary>Gets the headers returned along with the initial requeest.</summary>
        public System.Net.Http.Headers.HttpRequestHeaders RequestHeaders { get; }

        /// <summary>Gets the request content used.</summary>
        public string RequestContent { get; }

        /// <summary>Builds a new instance of the <see cref="ApiException"/> class.</summary>
        /// <param name="message">Error message.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="response">Raw HTTP response.</param>
        /// <param name="responseHeaders">HTTP response headers.</param>
        /// <param name="innerException">Inner exception.</param>
        /// <param name="requestUri">The Uri of the original request.</param>
        /// <param name="requestHeaders">The headers of the original request.</param>
        /// <param name="requestContent">The content used in the original request.</param>
        public ApiException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> responseHeaders, System.Exception innerException, System.Uri requestUri, System.Net.Http.Headers.HttpRequestHeaders requestHeaders, string requestContent)
            : base(GetExceptionMessage(message, statusCode, requestUri, response), innerException)
        { 
            StatusCode = statusCode; 
            Response = response;
            ResponseHeaders = responseHeaders; 
            RequestUri = requestUri; 
            RequestHeaders = requestHeaders; 
            RequestContent = requestContent;
        }

        /// <summary>Builds a new instance of the <see cref="ApiException"/> class.</summary>
        /// <param name="message">Error message.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="response">Raw HTTP response.</param>
        /// <param name="responseHeaders">HTTP response headers.</param>
        /// <param name="innerException">Inner exception.</param>
        public ApiException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> responseHeaders, System.Exception innerException)
            : base(GetExceptionMessage(message, statusCode, default(System.Uri), response), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            ResponseHeaders = responseHeaders;
        }

        /// <summary>Builds a new instance of the <see cref="ApiException"/> class.</summary>
        /// <param name="message">Error message.</param>
        /// <param name="statusCode">Status code.</param>
        /// <param name="inner">Inner exception.</param>
        public ApiException(string message, int statusCode, System.Exception inner) 
            : base(message, inner)
        {
            StatusCode = statusCode; 
            ResponseHeaders = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
        }

        /// <summary>Provides a string representation for the API exception.</summary>
        public override string ToString()
        {
            return "HTTP Response: \n\n" + Response + "\n\n" + base.ToString();
        }

        /// <summary>
        /// Provide a localized (if available) string representation for the API exception.
        /// </summary>
        public string? GetLocalizedMessage()
        {
            {
                if (TryParseException<DorvoVan.UI.API.Clients.UserService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.AssetService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.BillingService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.ApiImporterService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.FileImporterService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.PlatformsService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.ReportService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.TransactionsService.ErrorModel>(this, out var parsedException))
                {
                    return parsedException.Result.LocalizedMessage;
                }
            }

            return default;
        }

        /// <summary>
        /// Provide the service name which produced the exception.
        /// </summary>
        public string? GetService()
        {
            {
                if (TryParseException<DorvoVan.UI.API.Clients.UserService.ErrorModel>(this, out var parsedException))
                {
                    return "UserService";
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.AssetService.ErrorModel>(this, out var parsedException))
                {
                    return "AssetService";
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.BillingService.ErrorModel>(this, out var parsedException))
                {
                    return "BillingService";
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.ApiImporterService.ErrorModel>(this, out var parsedException))
                {
                    return "ApiImporterService";
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.FileImporterService.ErrorModel>(this, out var parsedException))
                {
                    return "FileImporterService";
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.PlatformsService.ErrorModel>(this, out var parsedException))
                {
                    return "PlatformsService";
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.ReportService.ErrorModel>(this, out var parsedException))
                {
                    return "ReportService";
                }
            }

            {
                if (TryParseException<DorvoVan.UI.API.Clients.TransactionsService.ErrorModel>(this, out var parsedException))
                {
                    return "TransactionsService";
                }
            }

            return default;
        }
        
        private static bool TryParseException<T>(ApiException ex, out ApiException<T>? result)
        {
            var arguments = ex.GetType().GetGenericArguments();
            if (arguments.Length > 0 && (System.Linq.Enumerable.First(arguments).Namespace == typeof(T).Namespace))
            {
                result = (ApiException<T>)ex;
                return true;
            }

            result = null;
            return false;
        }

        private static string GetExceptionMessage(string message, int statusCode, System.Uri? requestUri, string response)
        {
            return message + "\n\nStatus: " + statusCode + "\nRequest: " + (requestUri is null ? "(null)" : requestUri.OriginalString) + "\nResponse: " + (response is null ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length));
        }
    }

    /// <summary>Exception thrown when the backend answered with a documented error body, available in <see cref="Result"/>.</summary>
    public class ApiException<TResult> : ApiException
    {
        /// <summary>Gets the deserialized error body.</summary>
        public TResult Result { get; private set; }

        public ApiException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> responseHeaders, TResult result, System.Exception innerException, System.Uri requestUri, System.Net.Http.Headers.HttpRequestHeaders requestHeaders, string requestContent)
            : base(message, statusCode, response, responseHeaders, innerException, requestUri, requestHeaders, requestContent)
        {
            Result = result;
        }
    }
}

namespace DorvoVan.UI.API.Clients.Abstractions
{
    public partial class EnumObject
    {
    }

    public interface IApiRequestErrorHandler
    {
        System.Threading.Tasks.ValueTask<bool> TryHandleError(DorvoVan.UI.API.Clients.Exceptions.ApiException ex, bool silent = false);
    }
}

namespace DorvoVan.UI.API.Clients.Abstractions.TransactionsService
{
    public partial interface ITransactionFiltersQuery
    {
        System.Nullable<long> StartingAtMs { get; set; }

        System.Nullable<long> EndingAtMs { get; set; }

        System.Nullable<bool> ManuallyCreated { get; set; }

        System.Nullable<bool> Ignored { get; set; }

        System.Nullable<bool> Edited { get; set; }

        System.Nullable<bool> HasNotes { get; set; }

        System.Nullable<DorvoVan.UI.API.Clients.TransactionsService.SortOrder> SortOrder { get; set; }

        System.Collections.Generic.ICollection<string>? AssetIds { get; set; }

        System.Collections.Generic.ICollection<string>? InflowAssetIds { get; set; }

        System.Collections.Generic.ICollection<string>? OutflowAssetIds { get; set; }

        System.Collections.Generic.ICollection<System.Guid>? PlatformAccountIds { get; set; }

        System.Collections.Generic.ICollection<int>? PlatformIds { get; set; }

        System.Collections.Generic.ICollection<int>? Classifications { get; set; }

        System.Collections.Generic.ICollection<long>? TransactionsIds { get; set; }

        System.Collections.Generic.ICollection<string>? Addresses { get; set; }

        System.Collections.Generic.ICollection<string>? TransactionExternalIdentifiers { get; set; }

        System.Collections.Generic.ICollection<DorvoVan.UI.API.Clients.TransactionsService.WarningTypes>? WarningTypes { get; set; }

    }

    public partial interface ITransactionMetadataOptionsQuery
    {
        DorvoVan.UI.API.Clients.TransactionsService.MetadataOptions? MetadataOptions { get; set; }

    }

    public partial interface ITransactionPaginationQuery
    {
        int PageSize { get; set; }

        int PageStart { get; set; }

        int PageEnd { get; set; }

        bool IncludeTotalCount { get; set; }

    }

}
