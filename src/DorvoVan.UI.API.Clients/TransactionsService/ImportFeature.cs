namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents a detected feature when parsing underlying data.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class ImportFeature
	{
		/// <summary>
		///     Unique identifier for the import feature.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid Id { get; set; }

		/// <summary>
		///     Unique identifier for the import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("importTokenId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid ImportTokenId { get; set; }

		/// <summary>
		///     Type of the import feature.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("featureType", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public ImportFeatureType FeatureType { get; set; }

		/// <summary>
		///     Additional data to provide context for the import feature, such as sample transactions.
		///     Only present for the first 24 hours after the import feature is created.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("contextPayload", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? ContextPayload { get; set; }

		/// <summary>
		///     Details about an import feature once a user has confirmed or refuted the feature.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("resultPayload", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? ResultPayload { get; set; }

		/// <summary>
		///     True, if the feature was discovered and an action was taken, false, otherwise.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("isComplete", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public bool IsComplete { get; set; }

		/// <summary>
		///     Version of the entity. Useful for optimistic concurrency control.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("version", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public int Version { get; set; }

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
