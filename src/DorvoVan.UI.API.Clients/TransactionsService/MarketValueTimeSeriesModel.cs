namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents the time series data of a portfolio's weighted average cost basis method, which shows a portfolio's
	///     market value
	///     over time. Used to perform calculations such as profit and loss (PnL).
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class MarketValueTimeSeriesModel
	{
		/// <summary>
		///     The current version of the ledger associated with the portfolio.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("currentLedgerVersion", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int CurrentLedgerVersion { get; set; }

		/// <summary>
		///     Last calculated version of the market value data of a portfolio, relative to the current ledger associated with
		///     the portfolio.
		///     Indicates whether the market value data is up to date or needs to be recalculated.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("marketValueDataLedgerVersion", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int MarketValueDataLedgerVersion { get; set; }

		/// <summary>
		///     Time series entries representing the market value of a portfolio over time.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("entries", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<MarketValueTimeSeriesEntryModel>? Entries { get; set; }
	}

}
