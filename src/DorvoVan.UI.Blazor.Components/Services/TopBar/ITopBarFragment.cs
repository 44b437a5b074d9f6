/*
 * A top bar component that shows a message string.
 */
namespace DorvoVan.UI.Blazor.Components.Services.TopBar;

public interface ITopBarFragment
{
    string Message { get; }  
}
