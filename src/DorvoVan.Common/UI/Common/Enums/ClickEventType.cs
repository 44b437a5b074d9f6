namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// The mouse event a button reacts to.
/// </summary>
public enum ClickEventType
{
    Click,
    MouseDown
}
