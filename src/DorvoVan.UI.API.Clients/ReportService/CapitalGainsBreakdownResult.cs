namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class CapitalGainsBreakdownResult 
    {
        [Newtonsoft.Json.JsonProperty("basisValues", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string,AssetValue> BasisValues { get; set; } = new System.Collections.Generic.Dictionary<string,AssetValue>();

        [Newtonsoft.Json.JsonProperty("receivedBasisValues", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string,AssetValue> ReceivedBasisValues { get; set; } = new System.Collections.Generic.Dictionary<string,AssetValue>();

        [Newtonsoft.Json.JsonProperty("marketValues", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string,AssetValue> MarketValues { get; set; } = new System.Collections.Generic.Dictionary<string,AssetValue>();

        [Newtonsoft.Json.JsonProperty("proceedValues", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string,AssetValue> ProceedValues { get; set; } = new System.Collections.Generic.Dictionary<string,AssetValue>();

        [Newtonsoft.Json.JsonProperty("appliedFeeValues", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string,System.Collections.Generic.ICollection<AppliedFee>> AppliedFeeValues { get; set; } = new System.Collections.Generic.Dictionary<string,System.Collections.Generic.ICollection<AppliedFee>>();

        [Newtonsoft.Json.JsonProperty("washDisallowanceValues", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string,AssetValue> WashDisallowanceValues { get; set; } = new System.Collections.Generic.Dictionary<string,AssetValue>();

    }
}
