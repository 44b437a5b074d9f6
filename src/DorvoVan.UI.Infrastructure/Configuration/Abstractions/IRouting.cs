/*
 * Gives the page title for a route string.
 */
namespace DorvoVan.UI.Infrastructure.Configuration.Abstractions;

public interface IRouting
{
    string TitleForRoute(string route);
}
