namespace DorvoVan.UI.API.Clients.BillingService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class CheckoutInfoModel 
    {
        [Newtonsoft.Json.JsonProperty("billingPlanType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BillingPlanType { get; set; }

        [Newtonsoft.Json.JsonProperty("reportBundleOffer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ReportBundleOfferModel ReportBundleOffer { get; set; }

        [Newtonsoft.Json.JsonProperty("reportTiers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ReportTierModel> ReportTiers { get; set; } = new System.Collections.ObjectModel.Collection<ReportTierModel>();

        [Newtonsoft.Json.JsonProperty("addOns", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<AddOnModel> AddOns { get; set; } = new System.Collections.ObjectModel.Collection<AddOnModel>();

    }
}
