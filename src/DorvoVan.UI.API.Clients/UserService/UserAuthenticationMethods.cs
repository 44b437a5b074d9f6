namespace DorvoVan.UI.API.Clients.UserService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class UserAuthenticationMethods 
    {
        [Newtonsoft.Json.JsonProperty("passwordLoginStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public PasswordLoginStatus PasswordLoginStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("externalAuthenticationMethods", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<AuthenticationMethod> ExternalAuthenticationMethods { get; set; } = new System.Collections.ObjectModel.Collection<AuthenticationMethod>();

    }
}
