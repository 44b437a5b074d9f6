namespace DorvoVan.UI.API.Clients.BillingService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum LineItemType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"PendingPurchase")]
        PendingPurchase = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"PastPurchase")]
        PastPurchase = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Discount")]
        Discount = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"AddOn")]
        AddOn = 3,

    }
}
