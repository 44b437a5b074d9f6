namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class SettingsOptions 
    {
        [Newtonsoft.Json.JsonProperty("countries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<CountryEnumObject> Countries { get; set; } = new System.Collections.ObjectModel.Collection<CountryEnumObject>();

        [Newtonsoft.Json.JsonProperty("defaultCountrySettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<DefaultCountrySettings> DefaultCountrySettings { get; set; } = new System.Collections.ObjectModel.Collection<DefaultCountrySettings>();

        [Newtonsoft.Json.JsonProperty("calculationMethods", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<CalculationMethodEnumObject> CalculationMethods { get; set; } = new System.Collections.ObjectModel.Collection<CalculationMethodEnumObject>();

        [Newtonsoft.Json.JsonProperty("fiatCurrencies", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SupportedFiatEnumObject> FiatCurrencies { get; set; } = new System.Collections.ObjectModel.Collection<SupportedFiatEnumObject>();

        [Newtonsoft.Json.JsonProperty("timeZones", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TimeZone> TimeZones { get; set; } = new System.Collections.ObjectModel.Collection<TimeZone>();

        [Newtonsoft.Json.JsonProperty("safeHarborGlobalAllocationOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SafeHarborGlobalAllocationOptionEnumObject> SafeHarborGlobalAllocationOptions { get; set; } = new System.Collections.ObjectModel.Collection<SafeHarborGlobalAllocationOptionEnumObject>();

    }
}
