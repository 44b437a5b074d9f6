// Imported by the web client; nothing in it is used, so the namespace only needs to exist.
namespace DorvoVan.Numerics.Npgsql.EntityFrameworkCore.Query.Enumeration
{
}
