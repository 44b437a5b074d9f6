/*
 * Marker attribute: on a property of a Persist-marked state, it makes PersistMiddleware leave that
 * property out.
 */
using System;

namespace DorvoVan.UI.State.Infrastructure.Middleware;

public class SkipPersistAttribute : Attribute
{
}
