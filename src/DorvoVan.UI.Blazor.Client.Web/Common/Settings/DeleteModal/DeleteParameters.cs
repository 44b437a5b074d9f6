/*
 * Carries optional header and body text into the delete confirmation dialog.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.DeleteModal;

public record DeleteParameters(string? Header, string? Body);
