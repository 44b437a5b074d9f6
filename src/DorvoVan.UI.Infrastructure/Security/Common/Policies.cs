namespace DorvoVan.UI.Infrastructure.Security.Common
{
    /// <summary>
    /// These strings are the names authorization policies and checks refer to, so renaming one
    /// breaks every place that uses the old string.
    /// </summary>
    public static class Policies
    {
        public const string User = "user";
        // Individual-specific policy names
        public const string Individual = "individual";
        // Agent-specific policy names
        public const string Agent = "agent";
        // Support-specific policy names
        public const string Support = "support";
        // Admin-specific policy names
        public const string Admin = "admin";
    }
}
