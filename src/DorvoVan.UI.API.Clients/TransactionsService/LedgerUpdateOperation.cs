namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     This is representative of an operation that can occur, which would modify the ledger, proceed with caution.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class LedgerUpdateOperation
	{
		/// <summary>
		///     Identifier for the operation. Can be used to track the operation's status.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("operationId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid OperationId { get; set; }

		/// <summary>
		///     Identifier for the organization/individual whose data will be updated.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("individualId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid IndividualId { get; set; }
	}

}
