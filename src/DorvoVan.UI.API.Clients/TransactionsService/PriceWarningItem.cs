namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents an asset price availability issue.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class PriceWarningItem
	{
		/// <summary>
		///     An identifier for the earliest transaction containing an unavailable asset price.
		/// </summary>
		///     Example:
		///     10
		[global::Newtonsoft.Json.JsonProperty("transactionId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public long TransactionId { get; set; }

		/// <summary>
		///     A collection of Asset IDs that DorvoVan is missing a price for.
		///     Can be used to identify the missing asset prices and supplement with Pricing API calls.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("assetIds", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<string>? AssetIds { get; set; }
	}

}
