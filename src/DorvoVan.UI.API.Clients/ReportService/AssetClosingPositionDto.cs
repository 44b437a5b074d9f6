
/*
 * Describes one closing asset position exchanged in report-service JSON: the asset, its amount and
 * cost basis as text, and when it was acquired.
 */
namespace DorvoVan.UI.API.Clients.ReportService {

		[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public class AssetClosingPositionDto 
    {
        [Newtonsoft.Json.JsonProperty("asset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Asset { get; set; }

        [Newtonsoft.Json.JsonProperty("amount", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Amount { get; set; }

        /// <summary>
        /// DateTimeOffset is a value type, so a missing key leaves the default value rather than
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("acquisitionDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset AcquisitionDate { get; set; }

        [Newtonsoft.Json.JsonProperty("costBasis", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CostBasis { get; set; }

    }

}
