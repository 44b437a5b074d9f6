namespace DorvoVan.UI.Blazor.Client.Web.Common.Transactions;

/// <summary>
/// The empty-state panel the transaction lists show where nothing matches: the dashboard's panel
/// (image, title, message, extra content) under the name these lists import.
/// </summary>
public class EmptyState : Features.Individual.Dashboard.Components.ContentPane.EmptyState
{
}
