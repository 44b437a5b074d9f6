/*
 * Async hooks to start a silent login and to handle its success.
 */
namespace DorvoVan.UI.State.Services;

public interface ISilentLoginService
{
    Task InitializeSilentLogin();
    Task SilentLoginSuccess();
}
