namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents an opaque reference to an import from a user and indicates whether
	///     the import has been completed.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class ImportToken
	{
		/// <summary>
		///     Unique identifier for the token.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("id", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid Id { get; set; }

		/// <summary>
		///     Unique identifier for the organization.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("individualId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid IndividualId { get; set; }

		/// <summary>
		///     Unique identifier for the underlying platform account.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("platformAccountId", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Guid PlatformAccountId { get; set; }

		/// <summary>
		///     State of the import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("state", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public ImportState State { get; set; }

		/// <summary>
		///     Method used to import information into the DorvoVan system.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("method", Required = global::Newtonsoft.Json.Required.Always, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		[global::Newtonsoft.Json.JsonConverter(typeof(global::Newtonsoft.Json.Converters.StringEnumConverter))]
		public ImportMethod Method { get; set; }

		/// <summary>
		///     Human readable display name for the import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("displayName", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? DisplayName { get; set; }

		/// <summary>
		///     Gets a message that can be displayed to users that provides a summary of the import.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("localizedMessage", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? LocalizedMessage { get; set; }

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

		/// <summary>
		///     Indicators of features in the import requiring user interaction.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("features", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public System.Collections.Generic.ICollection<ImportFeature>? Features { get; set; }
	}

}
