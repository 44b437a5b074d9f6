namespace DorvoVan.UI.API.Clients.HistoricalService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class ErrorModel 
    {
        [Newtonsoft.Json.JsonProperty("localizedMessage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LocalizedMessage { get; set; }

    }
}
