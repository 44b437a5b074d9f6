namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents an import limitation warning that has been actively surfaced to a user.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class ReviewDepositsWarning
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
		///     Total count of transactions that look like deposits.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("depositTxCount", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int DepositTxCount { get; set; }
	}

}
