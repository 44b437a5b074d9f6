/*
 * IsPaypalEmail defaults to false, selecting the user email update path.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;

public record UpdateEmailParameters(string? Email, bool IsPaypalEmail = false);
