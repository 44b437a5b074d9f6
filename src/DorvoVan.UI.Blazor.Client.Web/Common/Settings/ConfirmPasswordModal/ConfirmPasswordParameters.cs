/*
 * Options for the password modal: create mode versus confirm-only mode.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.ConfirmPasswordModal;

public record ConfirmPasswordParameters
{
    public bool RequireConfirmation { get; init; }
}
