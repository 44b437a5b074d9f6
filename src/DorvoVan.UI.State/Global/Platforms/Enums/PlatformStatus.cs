/*
 * Availability states of a platform; None is the zero default value.
 */
namespace DorvoVan.UI.State.Features.Global.Platforms.Enums;

public enum PlatformStatus
{
    None,
    Enabled,
    Disabled,
    ComingSoon,
}
