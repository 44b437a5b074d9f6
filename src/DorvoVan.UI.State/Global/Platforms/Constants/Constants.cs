/*
 * Holds the display order for promoted platform integrations as a lookup from a platform's integer
 * value to its position in the list below.
 */
using System.Collections.Immutable;
using DorvoVan.Common;

namespace DorvoVan.UI.State.Features.Global.Platforms.Constants;

/// <summary>
/// PromotedPlatformOrder numbers the 30 listed platforms from 0 to 29 in list order. For example,
/// Binance maps to 0, Kraken to 18 and MetamaskWallet to 29. The keys are ints rather than
/// SupportedPlatform values, so lookups need a cast such as PromotedPlatformOrder[(int)platform].
/// Platforms missing from the list have no entry, so use TryGetValue when a platform may be
/// unlisted. If two listed enum members ever shared a value, ToImmutableDictionary would throw a
/// duplicate-key error while the class initializes.
/// </summary>
public static class Constants
{
    #region Public properties

    /// <summary>
    ///     The order that we display our partnered integrations
    /// </summary>
    /// <remarks>
    ///     By default, we display the platform was is popular in US.
    /// </remarks>
    public static readonly IImmutableDictionary<int, int> PromotedPlatformOrder = new List<SupportedPlatform>
        {
            SupportedPlatform.Binance,
            SupportedPlatform.BinanceExchange,
            SupportedPlatform.BinanceUS,
            SupportedPlatform.Bitso,
            SupportedPlatform.Bitstamp,
            SupportedPlatform.Bittrex,
            SupportedPlatform.BitTrexGlobal,
            SupportedPlatform.BitTrexEurope,
            SupportedPlatform.BlockchainCom,
            SupportedPlatform.Bybit,
            SupportedPlatform.Coinbase,
            SupportedPlatform.CoinbaseAdvanced,
            SupportedPlatform.CoinbasePro,
            SupportedPlatform.CyptoCom,
            SupportedPlatform.Exodus,
            SupportedPlatform.Gemini,
            SupportedPlatform.Huobi,
            SupportedPlatform.HTX,
            SupportedPlatform.Kraken,
            SupportedPlatform.KuCoin,
            SupportedPlatform.OKX,
            SupportedPlatform.Poloniex,
            SupportedPlatform.UploadCSV,
            SupportedPlatform.DorvoVan,
            SupportedPlatform.TrustWallet,
            SupportedPlatform.Coinmama,
            SupportedPlatform.Bitpanda,
            SupportedPlatform.PhantomWallet,
            SupportedPlatform.PancakeSwap,
            SupportedPlatform.MetamaskWallet
        }
        .Select((platform, index) => new { platform, index })
        .ToImmutableDictionary(o => (int)o.platform, o => o.index);

    #endregion
}
