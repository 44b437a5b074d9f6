namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents a single market value entry of a portfolio's weighted average cost basis method at a particular
	///     timestamp.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class MarketValueTimeSeriesEntryModel
	{
		/// <summary>
		///     The timestamp of the market value entry.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("timestamp", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset Timestamp { get; set; }

		/// <summary>
		///     The market value of the portfolio's weighted average cost basis method at the specified timestamp. Can be
		///     null if we were unable to calculate the market value for a particular asset's daily ending balance at the
		///     specified timestamp.
		/// </summary>
		///     Example:
		///     6.778344
		[global::Newtonsoft.Json.JsonProperty("marketValue", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MarketValue { get; set; }
	}

}
