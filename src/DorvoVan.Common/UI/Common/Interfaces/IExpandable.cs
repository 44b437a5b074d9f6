namespace DorvoVan.UI.Common.Interfaces;

/// <summary>
/// An item whose details row is shown when Expanded is true.
/// </summary>
public interface IExpandable
{
    bool Expanded { get; }
}
