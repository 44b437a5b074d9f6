using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.State.Features.Global.Platforms.Models;

/// <summary>
/// Notes sort by DisplayType's underlying enum value, so a list sorted ascending puts lower-valued
/// display types first. A null other always compares as greater than this note.
/// </summary>
public record PlatformNote : IComparable<PlatformNote>
{
    #region Public properties

    public string Title { get; init; } = string.Empty;

    public string Content { get; init; } = string.Empty;

    public DisplayType DisplayType { get; init; } = DisplayType.Info;

    #endregion

    #region Public methods

    /// <summary>
    ///     Compares this note with another by display type
    /// </summary>
    public int CompareTo(PlatformNote? other) => other?.DisplayType == DisplayType ? 0   // same display type, return 0
        : other?.DisplayType < DisplayType ? 1                                          // return 1 if this display type is higher
        : -1;                                                                          // return -1 if this display type is lower or other is null
    
    #endregion
}
