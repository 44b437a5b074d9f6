namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateName;

/// <summary>
/// The current name the update-name modal starts from.
/// </summary>
public record ChangeNameParameters(string FirstName, string LastName);
