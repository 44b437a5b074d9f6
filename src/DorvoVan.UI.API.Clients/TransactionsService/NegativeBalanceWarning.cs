namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents an import limitation warning about transaction balance.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class NegativeBalanceWarning
	{
		/// <summary>
		///     The transaction ID with the earliest negative balance.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("transactionId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public long TransactionId { get; set; }
	}

}
