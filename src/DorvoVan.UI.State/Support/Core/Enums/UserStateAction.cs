/*
 * Lock or unlock a user. The UsedImplicitly attribute keeps JetBrains inspections from reporting
 * it as unused.
 */
using JetBrains.Annotations;

namespace DorvoVan.UI.State.Features.Support.Core.Enums;

[UsedImplicitly]
public enum UserStateAction
{
	Lock,
	Unlock
}
