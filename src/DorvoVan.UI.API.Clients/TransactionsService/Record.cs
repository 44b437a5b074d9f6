namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents a generic record that represents network/asset activity during a particular timeframe.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class Record
	{
		/// <summary>
		///     Discriminator that can be used to colorize a chart or to help organize records.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("tag", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public Tag Tag { get; set; }

		/// <summary>
		///     A unique identifier for platform records.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("platformRecordId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? PlatformRecordId { get; set; }

		/// <summary>
		///     A unique identifier which can be used to track blockchain transactions to Portfolio Metadata/Tax Reports.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("blockchainRecordId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? BlockchainRecordId { get; set; }

		/// <summary>
		///     Timestamp of the record.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("timestamp", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public Timestamp? Timestamp { get; set; }

		/// <summary>
		///     An Asset ID that represents the native asset (i.e. "ETH") for the platform/blockchain for the record.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("assetId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? AssetId { get; set; }

		/// <summary>
		///     An identifier for the wallet this record originated from.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("walletId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public long WalletId { get; set; }

		/// <summary>
		///     The aggregated amount of traffic noted in the record.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("amount", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public Decimal Amount { get; set; }

		/// <summary>
		///     An identifier for the other entity involved in the record transaction.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("otherAddress", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? OtherAddress { get; set; }

		/// <summary>
		///     A set of tags that indicate what type of transaction happened and can be displayed by clients.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("tags", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore, ItemConverterType = typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public System.Collections.Generic.ICollection<Tag>? Tags { get; set; }

		/// <summary>
		///     Additional metadata for the record, which can change depending on the tag.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("metadata", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.IDictionary<string, string>? Metadata { get; set; }
	}

}
