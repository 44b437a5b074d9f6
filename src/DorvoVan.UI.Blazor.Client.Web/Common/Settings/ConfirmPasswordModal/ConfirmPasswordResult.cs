/*
 * Both the modal's form model and its returned result; Success false means cancelled.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.ConfirmPasswordModal;

public class ConfirmPasswordResult
{
    public bool Success { get; set; }
    public string Password { get; set; } = string.Empty;
    public string ConfirmPassword { get; set; } = string.Empty;
}
