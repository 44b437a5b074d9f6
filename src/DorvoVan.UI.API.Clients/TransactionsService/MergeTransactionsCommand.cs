namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Command to merge several transactions into one.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class MergeTransactionsCommand
	{
		/// <summary>
		///     Identifiers of the transactions to merge.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("transactionsIds", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<long>? TransactionsIds { get; set; }

		/// <summary>
		///     Classification to apply to the merged transaction.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("classification", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public ClassificationReference? Classification { get; set; }
	}

}
