/*
 * Base for the per-classification graphics: it holds the input args and the renderer, and exposes
 * derived values that subclasses feed into chained renderer calls inside their Draw override.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Renderers;
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Common.GraphicBuilder.Graphics;

public abstract class ClassificationGraphic
{
    #region DI

    #endregion

    #region State

    private ClassificationArgs _args { get; }
    protected GraphicRenderer _renderer { get; set; }

    #endregion

    #region Refs

    #endregion

    #region UX Events

    #endregion

    #region Constructor

    protected ClassificationGraphic(ClassificationArgs args, GraphicRenderer renderer)
    {
        _args = args;
        _renderer = renderer;
    }

    #endregion

    #region Business Logic

    /// <summary>
    /// Draws nothing here; each graphic subclass overrides it with its own sequence of renderer
    /// calls.
    /// </summary>
    public virtual void Draw()
    {
    }

    #endregion

    #region Methods

    protected string? PlatformIconUrl => _args.Platform?.IconUrl;

    /// <summary>
    /// Falls back to the label "Manual" when no platform is given.
    /// </summary>
    protected string PlatformName => _args.Platform?.Name ?? "Manual";

    /// <summary>
    /// An empty or null asset list gives an empty name.
    /// </summary>
    protected string SentAssetName => GetAssetName(_args.SentAssetList?.FirstOrDefault());

    protected string? SentAssetLogo => _args.SentAssetList?.FirstOrDefault()?.LogoUrl;

    protected string ReceivedAssetName => GetAssetName(_args.ReceivedAssetList?.FirstOrDefault());

    protected string? ReceivedAssetLogo => _args.ReceivedAssetList?.FirstOrDefault()?.LogoUrl;

    /// <summary>
    /// Maps each sent asset to its logo URL, keeping a null entry for a null asset; a null list
    /// gives null, which the overlay item treats as nothing to draw.
    /// </summary>
    protected IEnumerable<string?>? SentAssetList => _args.SentAssetList?.Select(x => x?.LogoUrl);

    protected IEnumerable<string?>? ReceivedAssetList => _args.ReceivedAssetList?.Select(x => x?.LogoUrl);

    private static string GetAssetName(Asset? asset) => asset?.DisplayName ?? "";

    #endregion

    #region DI Methods

    #endregion

    #region Service Methods

    #endregion

    #region UI Methods

    #endregion
}
