/*
 * Contract for Canny: building a board URL with an optional path, and claims-based navigation and
 * identification.
 */
using System.Security.Claims;

namespace DorvoVan.UI.Infrastructure.Canny
{
    public interface ICannyService
    {
        string GetCannyUrl(string path = null);
        Task GoToCannyBoard(List<Claim> claims);
        Task IdentifyUser(List<Claim> claims);
    }
}
