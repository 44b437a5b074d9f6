using System.Collections.Immutable;
using System.ComponentModel;
using DorvoVan.Common;
using DorvoVan.UI.API.Clients.AssetService;

namespace DorvoVan.UI.State.Features.Global.Assets.Models;

using Constants = DorvoVan.UI.State.Features.Global.Assets.Constants.Constants;

public record Asset : AssetBase
{
    public static class Fiat
    {
        const char Space = ' ';
        const char Delimiter = '~'; // Used to accommodate for descriptions containing spaces and sepecial characters like left and right single quotes and others..

        /// <summary>
        /// Rebuilt on every read, one id per SupportedFiat member in enum declaration order.
        /// </summary>
        public static IImmutableList<string> AssetIds =>
            Enum.GetValues<SupportedFiat>()
                .Select(e => GetAssetId(e.ToString(), GetFiatEnumDescription(e)))
                .ToImmutableList();

        /// <summary>
        /// Returns an empty string when the member has no Description attribute, so its id becomes
        /// the ticker plus a trailing delimiter.
        /// </summary>
        static string GetFiatEnumDescription(SupportedFiat fiat)
        {
            var type = fiat.GetType();
            var memInfo = type.GetField(Enum.GetName(type, fiat) ?? string.Empty);
            if (memInfo is not null
                && Attribute.GetCustomAttribute(memInfo,
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                return attribute.Description;

            return string.Empty;
        }

        /// <summary>
        /// Spaces become the delimiter and the whole id is upper-cased, so any casing of the same
        /// name gives the same id.
        /// </summary>
        public static string GetAssetId(string tickerSymbol, string assetName) =>
            // e.g. EUR~Euro~Member~Countries
            $"{tickerSymbol}{Delimiter}{assetName.Replace(Space, Delimiter)}".ToUpper();
    }

    readonly IImmutableSet<AssetType> standards;
    readonly int? rank;
    readonly bool verified;
    readonly bool isFiat;

    /// <summary>
    ///     Obtains the asset standards(types) that this asset implements.
    /// </summary>
    public IImmutableSet<AssetType> Standards
    {
        get => standards;
        init => standards = value;
    }

    /// <summary>
    ///     Obtains the market capitalization rank of this asset.
    ///     Note that this is only applicable to Cryptocurrency.
    /// </summary>
    public int? Rank
    {
        get => rank;
        init => rank = value;
    }

    /// <summary>
    ///     Obtains whether or not this asset has been verified.
    /// </summary>
    public bool Verified
    {
        get => verified;
        init => verified = value;
    }

    /// <summary>
    ///     Indicates whether or not this asset represents a currency.
    /// </summary>
    public bool IsFiat
    {
        get => isFiat;
        init => isFiat = value;
    }

    /// <summary>
    /// True only for assets on a blockchain that have no contract address.
    /// </summary>
    public bool IsNative =>
        BlockchainId is not null
        /* The native token does not have a blockchain address. */
        && BlockchainAddress == null;

    /// <summary>
    /// Every standard is checked; one unsupported standard rules the asset out even if others are
    /// supported.
    /// </summary>
    public bool MightHaveOpenSeaMetadata =>
        IsNft
        && BlockchainId is not null
        && Constants.NftBlockchains.Contains(BlockchainId.Value)
        /* Obtain OpenSea metadata for the supported asset standards for this blockchain. */
        && !Standards.Any(o => Constants.UnsupportedNftAssetTypes.Contains(o));

    /// <summary>
    /// Collectibles show their token number and other assets their ticker, e.g. "Ether (ETH)".
    /// </summary>
    public string PickerDisplayName
    {
        get
        {
            var pickerDisplayName = DisplayName;
            if (TokenId is not null)
                pickerDisplayName += " #" + TokenId;
            else
                pickerDisplayName += " (" + TickerSymbol + ")";

            return pickerDisplayName;
        }
    }

    /// <summary>
    /// Keeps Standards non-null for assets built without it, since MightHaveOpenSeaMetadata
    /// enumerates it.
    /// </summary>
    public Asset() =>
        Standards = ImmutableHashSet<AssetType>.Empty;
}
