namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents a single entry about the likely price of an asset at a particular time. Useful when only getting the
	///     latest price of an asset.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class PriceEntry
	{
		/// <summary>
		///     The Asset ID for the asset. Can be used to identify a platform asset.
		/// </summary>
		///     Example:
		///     2
		[global::Newtonsoft.Json.JsonProperty("assetId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? AssetId { get; set; }

		/// <summary>
		///     The price of the asset at the specified timestamp.
		/// </summary>
		///     Example:
		///     6.778344
		[global::Newtonsoft.Json.JsonProperty("price", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Price { get; set; }

		/// <summary>
		///     The Asset ID for the quote asset against which the price is measured. Can be used to identify a platform asset.
		/// </summary>
		///     Example:
		///     1
		[global::Newtonsoft.Json.JsonProperty("quoteAssetId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? QuoteAssetId { get; set; }

		/// <summary>
		///     The timestamp of the latest price in the specified fiat currency, likely fuzzy due to the underlying approximation.
		/// </summary>
		///     Example:
		///     2023-08-24T14:15:22Z
		[global::Newtonsoft.Json.JsonProperty("timestamp", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset Timestamp { get; set; }
	}

}
