/*
 * Role path prefixes that most individual routes and all agent Routes begin with.
 */
namespace DorvoVan.UI.Infrastructure.Security.Common
{
    public static class Paths
    {
        public const string Individual = "/individual";
        public const string Agent = "/agent";
    }
}
