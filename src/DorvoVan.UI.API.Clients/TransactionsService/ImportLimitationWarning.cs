namespace DorvoVan.UI.API.Clients.TransactionsService
{

	/// <summary>
	///     Represents an import limitation warning about key variables.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public class ImportLimitationWarning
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
		///     Gets the message to display to users to inform them of why the limitation warning was surfaced.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("message", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? Message { get; set; }

		/// <summary>
		///     Gets a link to a help guide with instructions for addressing the import limitation.
		/// </summary>
		[global::Newtonsoft.Json.JsonProperty("helpGuideUrl", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
		public string? HelpGuideUrl { get; set; }
	}

}
