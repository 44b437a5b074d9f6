namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Options for specifying data to be included in the calculated portfolio metadata.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class MetadataOptions
	{
		/// <summary>
		///     If set to true, asset balances will be calculated and included in the metadata. Defaults to false.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("includeAssetBalances", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IncludeAssetBalances { get; set; }

		/// <summary>
		///     If set to true, inflow and outflow asset amounts will be calculated and included in the metadata.
		///     Defaults to false.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("includeInflowOutflowAssets", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IncludeInflowOutflowAssets { get; set; }
	}

}
