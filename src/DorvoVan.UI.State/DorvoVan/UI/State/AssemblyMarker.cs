/*
 * Empty class with no members, usable as a type handle for this assembly.
 */
namespace DorvoVan.UI.State;

public class AssemblyMarker
{
}
