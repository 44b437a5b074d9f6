using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Common.Models;

/// <summary>
/// Inner size of the browser window in pixels, with the size class of each dimension.
/// </summary>
public class WindowMeasurements
{
    public int Width { get; set; }

    public int Height { get; set; }

    /// <summary>
    /// The largest width breakpoint the window reaches, e.g. 700 px gives Sm (640) and anything
    /// under 374 px gives Xs.
    /// </summary>
    public WindowSize WidthSize => Width switch
    {
        >= (int)WindowSize.Desktop => WindowSize.Desktop,
        >= (int)WindowSize.Height768 => WindowSize.Height768,
        >= (int)WindowSize.Sm => WindowSize.Sm,
        >= (int)WindowSize.Height374 => WindowSize.Height374,
        _ => WindowSize.Xs
    };

    /// <summary>
    /// The smallest height class the window fits in, e.g. 600 px gives Height640; windows taller
    /// than 768 px give Desktop.
    /// </summary>
    public WindowSize HeightSize => Height switch
    {
        <= (int)WindowSize.Height374 => WindowSize.Height374,
        <= (int)WindowSize.Height640 => WindowSize.Height640,
        <= (int)WindowSize.Height768 => WindowSize.Height768,
        _ => WindowSize.Desktop
    };
}
