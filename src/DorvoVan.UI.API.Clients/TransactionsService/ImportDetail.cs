namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Summary of an import and the records it contains.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class ImportDetail
	{
		/// <summary>
		///     Unique identifier for the import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid Id { get; set; }

		/// <summary>
		///     Method used to import the data into the system.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("method", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public ImportMethod? Method { get; set; }

		/// <summary>
		///     Human readable name of the import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? DisplayName { get; set; }

		/// <summary>
		///     Total number of trades included in this import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("tradeCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int TradeCount { get; set; }

		/// <summary>
		///     Total number of deposits included in this import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("depositCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int DepositCount { get; set; }

		/// <summary>
		///     Total number of withdrawals included in this import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("withdrawalCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int WithdrawalCount { get; set; }

		/// <summary>
		///     Total number of transactions included in this import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("transactionCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int TransactionCount { get; set; }

		/// <summary>
		///     Total number of incoming transfers included in this import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("incomingTxCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int IncomingTxCount { get; set; }

		/// <summary>
		///     Total number of outgoing transfers included in this import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("outgoingTxCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int OutgoingTxCount { get; set; }

		/// <summary>
		///     Total number of transfers included in this import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("transferCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int TransferCount { get; set; }

		/// <summary>
		///     Data used to continue an import process.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("importContinuationData", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? ImportContinuationData { get; set; }

		/// <summary>
		///     Unique identifier for the underlying platform account.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("platformAccountId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid? PlatformAccountId { get; set; }

		/// <summary>
		///     Supported platform where the import is taken from.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("platformId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public SupportedPlatform? PlatformId { get; set; }

		/// <summary>
		///     Unique identifier for the organization.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("individualId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid IndividualId { get; set; }

		/// <summary>
		///     Creation timestamp of the entity.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("created", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset Created { get; set; }

		/// <summary>
		///     Last updated timestamp of the entity.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("updated", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset Updated { get; set; }
	}

}
