/*
 * A read-only flag reporting whether a component is currently expanded.
 */
namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IExpanded
{
    bool Expanded { get; }
}
