namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents an import limitation warning about making inflow basis assumptions.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class InflowMissingBasisWarning
	{
		/// <summary>
		///     Indicates the level of severity of the warning.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("severity", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public WarningSeverity Severity { get; set; }

		/// <summary>
		///     Gets the name to display to users.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? DisplayName { get; set; }

		/// <summary>
		///     An identifier for the transaction in question.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("transactionId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public long TransactionId { get; set; }

		/// <summary>
		///     The timestamp for the transaction in question.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("transactionTimestamp", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.DateTimeOffset TransactionTimestamp { get; set; }

		/// <summary>
		///     True if the transaction in question is the first transaction in the ledger.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("isFirstTx", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsFirstTx { get; set; }

		/// <summary>
		///     The import detail identifier (if the warning was present on a processed import).
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("importDetailId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid? ImportDetailId { get; set; }

		/// <summary>
		///     Platform account ID (if the warning was present on a processed import).
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("platformAccountId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid? PlatformAccountId { get; set; }

		/// <summary>
		///     Total amount of income not recorded through deposit transactions.
		///     Gift transactions and non-deposit outgoing transfers with missing balances also contribute to this total.
		/// </summary>
		///     Example:
		///     5.947777
		[global::Newtonsoft.Json.JsonProperty("maxAmountMissing", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string MaxAmountMissing { get; set; }
	}

}
