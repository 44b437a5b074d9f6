namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class AssetHoldingsModel 
    {
        [Newtonsoft.Json.JsonProperty("sequenceId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SequenceId { get; set; }

        [Newtonsoft.Json.JsonProperty("updateAtUtc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? UpdateAtUtc { get; set; }

        [Newtonsoft.Json.JsonProperty("currentLiveReportVersion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CurrentLiveReportVersion { get; set; }

        [Newtonsoft.Json.JsonProperty("assetHoldingsLiveReportVersion", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int AssetHoldingsLiveReportVersion { get; set; }

        [Newtonsoft.Json.JsonProperty("entries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AssetHoldingsEntryPaginatedResponse Entries { get; set; }

        [Newtonsoft.Json.JsonProperty("allExcludedNftCount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int AllExcludedNftCount { get; set; }

    }
}
