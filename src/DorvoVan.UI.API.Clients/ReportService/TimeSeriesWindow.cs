namespace DorvoVan.UI.API.Clients.ReportService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum TimeSeriesWindow
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Day")]
        Day = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Week")]
        Week = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Month")]
        Month = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Year")]
        Year = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"AllTime")]
        AllTime = 4,

    }
}
