namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     References a price source, which can be either a specific ID or a protocol (example: exchange ID).
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class PriceSourceReference
	{
		/// <summary>
		///     An identifier for the price source. Value is based on the type of underlying source.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("identifier", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int Identifier { get; set; }
	}

}
