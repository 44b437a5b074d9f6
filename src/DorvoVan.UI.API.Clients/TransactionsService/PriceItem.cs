namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents an asset price at a particular time.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class PriceItem
	{
		/// <summary>
		///     The timestamp for which this asset price is associated with.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("timestamp", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public Timestamp? Timestamp { get; set; }

		///     Example:
		///     1
		[global::Newtonsoft.Json.JsonProperty("assetId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? AssetId { get; set; }

		///     Example:
		///     2
		[global::Newtonsoft.Json.JsonProperty("quoteAssetId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? QuoteAssetId { get; set; }

		///     Example:
		///     6.778344
		[global::Newtonsoft.Json.JsonProperty("price", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public Decimal Price { get; set; }

		/// <summary>
		///     References a price source, which can be either a specific ID or a protocol (example: exchange ID).
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("priceSource", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public PriceSourceReference? PriceSource { get; set; }
	}

}
