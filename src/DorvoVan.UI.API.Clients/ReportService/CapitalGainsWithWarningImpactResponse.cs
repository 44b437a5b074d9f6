namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class CapitalGainsWithWarningImpactResponse 
    {
        [Newtonsoft.Json.JsonProperty("capitalGainsTotal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CapitalGainsTotal { get; set; }

        [Newtonsoft.Json.JsonProperty("potentialReportImpactTotal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PotentialReportImpactTotal { get; set; }

    }
}
