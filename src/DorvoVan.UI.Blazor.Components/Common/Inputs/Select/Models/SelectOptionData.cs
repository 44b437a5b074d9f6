/*
 * Declares an empty record with no members.
 */
namespace DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;

public record SelectOptionData;
