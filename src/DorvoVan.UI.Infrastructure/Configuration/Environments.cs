/*
 * Environment name constants for Production and Development.
 */
namespace DorvoVan.UI.Infrastructure.Configuration;

public static class Environments
{
    public const string Production = "Production";

    public const string Development = "Development";
}
