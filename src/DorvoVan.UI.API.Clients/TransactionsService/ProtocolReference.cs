namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Describes a reference to a transaction protocol/venue.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class ProtocolReference
	{
		/// <summary>
		///     An identifier for the protocol. Value is based on the type of underlying protocol.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("identifier", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int Identifier { get; set; }
	}

}
