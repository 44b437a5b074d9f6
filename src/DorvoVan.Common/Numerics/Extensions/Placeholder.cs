// Imported by the state features; nothing in it is used, so the namespace only needs to exist.
namespace DorvoVan.Numerics.Extensions
{
}
