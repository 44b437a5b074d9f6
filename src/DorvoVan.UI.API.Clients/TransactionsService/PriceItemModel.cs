namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents historical information about an asset.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class PriceItemModel
	{
		/// <summary>
		///     The Asset ID for the asset. Can be used to identity a platform asset.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("assetId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? AssetId { get; set; }

		/// <summary>
		///     The price as of the perceived 'transaction time'.
		/// </summary>
		///     Example:
		///     60.4
		[global::Newtonsoft.Json.JsonProperty("historicalPrice", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public double HistoricalPrice { get; set; }
	}

}
