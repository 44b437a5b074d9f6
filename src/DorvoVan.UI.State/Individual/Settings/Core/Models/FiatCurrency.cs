/*
 * Describes a fiat currency ordered by Value, and derives its asset identifier by reading Value as
 * a SupportedFiat member.
 */
using DorvoVan.Common;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;

namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
public record FiatCurrency : IDisplayable, IComparable<FiatCurrency>
{
    public string Name { get; init; }
    public string ShortName { get; init; }
    public int Value { get; init; }
    public string Description { get; init; }
    public int CompareTo(FiatCurrency? other)
    {
        return other is null ? 1 : Value.CompareTo(other.Value);
    }
    /// <summary>
    /// Value is cast to SupportedFiat, and both the member name and its description string are
    /// passed to Asset.Fiat.GetAssetId. The identifier is recomputed on every read.
    /// </summary>
    public string AssetId => Asset.Fiat.GetAssetId(((SupportedFiat)Value).ToString(), ((SupportedFiat)Value).ToDescriptionString());

    public FiatCurrency()
    {
        Description = string.Empty;
    }
}
