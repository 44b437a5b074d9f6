/*
 * Internal contract, visible only inside this assembly, exposing one read-only Name.
 */
namespace DorvoVan.UI.State.Abstractions;

internal interface IDisplayable
{
    string Name
    {
        get;
    }
}
