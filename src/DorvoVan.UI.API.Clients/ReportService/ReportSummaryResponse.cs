namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ReportSummaryResponse 
    {
        [Newtonsoft.Json.JsonProperty("totalsPerTransactionType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string,TransactionTypeTotal> TotalsPerTransactionType { get; set; } = new System.Collections.Generic.Dictionary<string,TransactionTypeTotal>();

        [Newtonsoft.Json.JsonProperty("otherIncome", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OtherIncome { get; set; }

        [Newtonsoft.Json.JsonProperty("longTermGain", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LongTermGain { get; set; }

        [Newtonsoft.Json.JsonProperty("shortTermGain", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortTermGain { get; set; }

        [Newtonsoft.Json.JsonProperty("totalLoss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TotalLoss { get; set; }

        [Newtonsoft.Json.JsonProperty("totalProfit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TotalProfit { get; set; }

        [Newtonsoft.Json.JsonProperty("requirePurchase", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool RequirePurchase { get; set; }

    }
}
