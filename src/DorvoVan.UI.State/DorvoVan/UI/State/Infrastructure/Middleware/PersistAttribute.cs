/*
 * Marker attribute: PersistMiddleware persists a whole state type, or single properties, that
 * carry it.
 */
using System;

namespace DorvoVan.UI.State.Infrastructure.Middleware;
public class PersistAttribute : Attribute
{
}
