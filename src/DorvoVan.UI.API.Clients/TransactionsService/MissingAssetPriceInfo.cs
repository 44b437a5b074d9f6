namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents the ID and timestamp of the earliest transaction and the earliest timestamp
	///     when a price could not be determined.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class MissingAssetPriceInfo
	{
		/// <summary>
		///     An identifier for the transaction in question.
		/// </summary>
		///     Example:
		///     10
		[global::Newtonsoft.Json.JsonProperty("transactionId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public long TransactionId { get; set; }

		/// <summary>
		///     The timestamp for the transaction in question.
		/// </summary>
		///     Example:
		///     2023-08-24T14:15:22Z
		[global::Newtonsoft.Json.JsonProperty("timestamp", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset Timestamp { get; set; }
	}

}
