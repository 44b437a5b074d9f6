/*
 * User roles, marked UsedImplicitly so JetBrains inspections do not report them as unused.
 */
using JetBrains.Annotations;

namespace DorvoVan.UI.State.Features.Support.Core.Enums;

[UsedImplicitly]
public enum UserType
{
	Individual,
	Agent,
	Support,
	Admin
}
