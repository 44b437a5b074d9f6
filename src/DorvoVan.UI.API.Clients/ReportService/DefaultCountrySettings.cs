namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class DefaultCountrySettings 
    {
        [Newtonsoft.Json.JsonProperty("country", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CountryEnumObject Country { get; set; }

        [Newtonsoft.Json.JsonProperty("fiatCurrency", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SupportedFiatEnumObject FiatCurrency { get; set; }

        [Newtonsoft.Json.JsonProperty("calculationMethod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CalculationMethodEnumObject CalculationMethod { get; set; }

        [Newtonsoft.Json.JsonProperty("allowedCalculationMethods", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<CalculationMethodEnumObject> AllowedCalculationMethods { get; set; } = new System.Collections.ObjectModel.Collection<CalculationMethodEnumObject>();

    }
}
