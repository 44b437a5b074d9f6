namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Result of syncing a user's portfolio to MetaMask.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class MetaMaskPortfolioSyncResult
	{
		/// <summary>
		///     Status of the sync.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("status", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public MetaMaskPortfolioSyncStatus Status { get; set; }

		/// <summary>
		///     Blockchain address that was synced to the user.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("blockchainAddress", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? BlockchainAddress { get; set; }

		/// <summary>
		///     Platform integer identifier for the platform account that was synced.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("platformId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int? PlatformId { get; set; }

		/// <summary>
		///     ID of the platform account that was synced.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("platformAccountId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid? PlatformAccountId { get; set; }

		/// <summary>
		///     ID of the import token that was created from this sync.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("importTokenId", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid? ImportTokenId { get; set; }
	}

}
