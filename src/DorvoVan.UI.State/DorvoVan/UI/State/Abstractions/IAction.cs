namespace DorvoVan.UI.State.Abstractions;

/// <summary>
/// Marks a record as a store action.
/// </summary>
public interface IAction
{
}
