/*
 * A single read-only flag for components that can be switched off.
 */
namespace DorvoVan.UI.Blazor.Components.Abstractions;

public interface IDisabled
{
    bool Disabled { get; }
}
