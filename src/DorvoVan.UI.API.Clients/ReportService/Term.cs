namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum Term
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Short")]
        Short = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Long")]
        Long = 1,

    }
}
