namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class TransactionCapitalGain 
    {
        [Newtonsoft.Json.JsonProperty("costBasis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CostBasis { get; set; }

        [Newtonsoft.Json.JsonProperty("gain", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Gain { get; set; }

        [Newtonsoft.Json.JsonProperty("proceeds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Proceeds { get; set; }

        [Newtonsoft.Json.JsonProperty("missingCostBasisEntries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<MissingCostBasisEntry> MissingCostBasisEntries { get; set; } = new System.Collections.ObjectModel.Collection<MissingCostBasisEntry>();

    }
}
