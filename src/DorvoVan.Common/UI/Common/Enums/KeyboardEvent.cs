namespace DorvoVan.UI.Common.Enums;

/// <summary>
/// Keys an input can react to; names equal the KeyboardEvent.code strings so they parse from it.
/// </summary>
public enum KeyboardEvent
{
    Enter,
    NumpadEnter,
    Escape
}
