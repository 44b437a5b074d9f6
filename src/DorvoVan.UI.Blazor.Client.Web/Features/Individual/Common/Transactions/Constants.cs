/*
 * Holds fixed values shared by the individual transaction screens: Tailwind class strings for the
 * drawer, content area, warning modal and breakdown tooltip, two element ids, and four int-keyed
 * lookup tables. Each table is filled through a mutable Dictionary collection initializer and then
 * frozen with ToImmutableDictionary, so callers can read it but not change it. The classification
 * and protocol tables take their keys from the .Value of imported classification and protocol
 * entries. The two explorer tables use bare numeric keys and build each value from a chain's
 * ExplorerBaseUrl() plus a path segment.
 */
using System.Collections.Immutable;
using DorvoVan.Blockchain.Protocols;
using DorvoVan.Messaging.ReportService;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions;

using DorvoVan.UI.State.Features.Global.Assets.Enums;

/// <summary>
/// The const members are compile-time values, so reading them does not run the static initializer;
/// the readonly tables do. They are built in textual order the first time any of them is touched,
/// and ExplorerBaseUrl() is called only then, so later changes to what it returns are not
/// reflected. A duplicate key in any initializer makes Dictionary.Add throw ArgumentException,
/// which surfaces as a TypeInitializationException on every later access to the tables. Transaction
/// explorer values end in a chain-specific segment ("/tx/", "/txs/", "/transaction/",
/// "/transactions/", "/extrinsic/") followed by a slash, so callers append the transaction id
/// directly.
/// </summary>
internal static class Constants
{
    /* Key Fixed Values */
    /* ---> Width... */
    // Drawer
    internal const string TransactionDrawerWidth = "w-full sm:w-10/12 md:w-6/12 lg:w-4/12 xl:w-3/12";
    /// <summary>
    /// This class and the one below are alternatives chosen by whether the drawer is open. When
    /// open, the content is full width below the lg breakpoint and 9/12 from lg up. At xl, the
    /// drawer's 3/12 and this 9/12 add up to a full 12/12 row. Tailwind only generates classes it
    /// finds written out as complete literal strings, so these values should stay whole literals
    /// rather than being assembled from pieces at runtime.
    /// </summary>
    internal const string TransactionContentWidthForOpenDrawer = "w-full lg:w-9/12";
    /// <summary>
    /// Full width at every breakpoint, with no responsive variants, so the content fills the whole
    /// row while the drawer is hidden.
    /// </summary>
    internal const string TransactionContentWidthForClosedDrawer = "w-full";
    // Z-index
    internal const string TransactionDrawerZIndex = "z-40";
    // Warning Modal
    internal const string TransactionWarningModalWidth = "w-full sm:w-96";
    /* ---> Flex... */
    internal const string ItemsCenter = "flex items-center";
    /* ---> Breakdown tooltip... */
    internal const string BreakdownTooltipWrapperClass = $"{ItemsCenter} ml-1.5";
    /// <summary>
    /// The icon is gray-500 at rest and darkens to gray-900 on hover, and the pointer cursor marks
    /// it as clickable. The wrapper above is a const interpolated string, which C# allows only
    /// because every part is itself a const string; it resolves to "flex items-center ml-1.5".
    /// Changing ItemsCenter therefore also changes the wrapper, and any non-const part would stop
    /// it compiling as a const.
    /// </summary>
    internal const string BreakdownTooltipIconClass = "text-gray-500 cursor-pointer hover:text-gray-900";
    /* ---> Main... */
    internal const string ContentWrapperId = "contentWrapper";
    /// <summary>
    /// Both ids are bare id values, not selectors: there is no leading '#', so a caller that needs
    /// a CSS selector must add one. HTML expects an id to be unique in a document, so each value
    /// should be on only one rendered element at a time. Renaming a value changes it for every
    /// caller that uses the constant.
    /// </summary>
    internal const string TransactionsWrapperId = "transactionsWrapper";
    /* ---> Custom Links... */
    // ---> Classification
    internal static readonly ImmutableDictionary<int, string> ClassificationLearnMoreLinks = new Dictionary<int, string> {
        { CasualtyLoss.Value, "https://www.cryptotaxguide.example/blog/reporting-stolen-or-lost-cryptocurrency-for-tax-purposes" },
        { Theft.Value, "https://www.cryptotaxguide.example/blog/reporting-stolen-or-lost-cryptocurrency-for-tax-purposes" },
        { InvestmentLoss.Value, "https://www.cryptotaxguide.example/blog/reporting-stolen-or-lost-cryptocurrency-for-tax-purposes" }
    }.ToImmutableDictionary();
    // ---> Chain Info rows
    internal static readonly ImmutableDictionary<int, string> BlockchainExplorerLinks = new Dictionary<int, string> {
        { 75,   $"{Blockchain.Ethereum.ExplorerBaseUrl()}/tx/" },
        { 78,   $"{Blockchain.Solana.ExplorerBaseUrl()}/tx/" },
        { 79,   $"{Blockchain.BinanceSmartChain.ExplorerBaseUrl()}/tx/" },
        { 77,   $"{Blockchain.Polygon.ExplorerBaseUrl()}/tx/" },
        { 76,   $"{Blockchain.Arbitrum.ExplorerBaseUrl()}/tx/" },
        { 84,   $"{Blockchain.Optimism.ExplorerBaseUrl()}/tx/" },
        { 439,  $"{Blockchain.ZksyncEra.ExplorerBaseUrl()}/tx/" },
        { 437,  $"{Blockchain.PolygonZkEVM.ExplorerBaseUrl()}/tx/" },
        { 83,   $"{Blockchain.Canto.ExplorerBaseUrl()}/tx/" },
        { 80,   $"{Blockchain.Base.ExplorerBaseUrl()}/tx/" },
        { 81,   $"{Blockchain.Celo.ExplorerBaseUrl()}/transaction/" },
        { 453,  $"{Blockchain.Fantom.ExplorerBaseUrl()}/transactions/" },
        { 438,  $"{Blockchain.Avalanche.ExplorerBaseUrl()}/tx/" },
        { 477,  $"{Blockchain.Gnosis.ExplorerBaseUrl()}/tx/" },
        { 479,  $"{Blockchain.Moonbeam.ExplorerBaseUrl()}/tx/" },
        { 481,  $"{Blockchain.Metis.ExplorerBaseUrl()}/tx/" },
        { 483,  $"{Blockchain.LUKSO.ExplorerBaseUrl()}/tx/" },
        { 484,  $"{Blockchain.Kava.ExplorerBaseUrl()}/txs/" },
        { 496,  $"{Blockchain.Linea.ExplorerBaseUrl()}/tx/" },
        { 9,    $"{Blockchain.Scroll.ExplorerBaseUrl()}/tx/" },
        { 85,   $"{Blockchain.BNBBeaconChain.ExplorerBaseUrl()}/tx/" },
        { 493,  $"{Blockchain.Mantle.ExplorerBaseUrl()}/tx/" },
        { 497,  $"{Blockchain.Astar.ExplorerBaseUrl()}/extrinsic/" },
        { 495,  $"{Blockchain.Aurora.ExplorerBaseUrl()}/tx/" },
        { 494,  $"{Blockchain.Acala.ExplorerBaseUrl()}/tx/" },
        { 505,  $"{Blockchain.Sei.ExplorerBaseUrl()}/tx/" },
        { 504,  $"{Blockchain.StepNetwork.ExplorerBaseUrl()}/tx/" },
        { 563,  $"{Blockchain.Telos.ExplorerBaseUrl()}/tx/" },
        { 598,  $"{Blockchain.Cronos.ExplorerBaseUrl()}/transaction/" },
        { 467,  $"{Blockchain.FlareNetwork.ExplorerBaseUrl()}/tx/" },
        { 609,  $"{Blockchain.Dexalot.ExplorerBaseUrl()}/tx/" },
        { 607,  $"{Blockchain.Core.ExplorerBaseUrl()}/tx/" },
        { 612,  $"{Blockchain.ThunderCore.ExplorerBaseUrl()}/tx/" }
    }.ToImmutableDictionary();
    /// <summary>
    /// Each value ends with a slash so an address can be appended, e.g. base URL + "/address/" +
    /// address. One entry is just the base URL + "/", with no segment, and others use "/account/"
    /// or "/accounts/". Keys are not shared with the transaction table above: the chain under 75
    /// there is under 0 here, and 9 and 76 name different chains in the two tables. A key from one
    /// table must never be used to read the other. This table has 35 entries against 33, so a chain
    /// can have an address link but no transaction link. The indexer throws KeyNotFoundException
    /// for an absent key, while TryGetValue returns false.
    /// </summary>
    internal static readonly ImmutableDictionary<int, string> BlockchainAddressExplorerLinks = new Dictionary<int, string> {
        { 0,    $"{Blockchain.Ethereum.ExplorerBaseUrl()}/address/" },
        { 5,    $"{Blockchain.Solana.ExplorerBaseUrl()}/address/" },
        { 6,    $"{Blockchain.BinanceSmartChain.ExplorerBaseUrl()}/address/" },
        { 1,    $"{Blockchain.Polygon.ExplorerBaseUrl()}/address/" },
        { 4,    $"{Blockchain.Arbitrum.ExplorerBaseUrl()}/address/" },
        { 7,    $"{Blockchain.Optimism.ExplorerBaseUrl()}/address/" },
        { 12,   $"{Blockchain.ZksyncEra.ExplorerBaseUrl()}/address/" },
        { 9,    $"{Blockchain.PolygonZkEVM.ExplorerBaseUrl()}/address/" },
        { 11,   $"{Blockchain.Canto.ExplorerBaseUrl()}/address/" },
        { 8,    $"{Blockchain.Base.ExplorerBaseUrl()}/address/" },
        { 20,   $"{Blockchain.Celo.ExplorerBaseUrl()}/address/" },
        { 17,   $"{Blockchain.Fantom.ExplorerBaseUrl()}/accounts/" },
        { 27,   $"{Blockchain.Terra.ExplorerBaseUrl()}/" },
        { 38,   $"{Blockchain.Osmosis.ExplorerBaseUrl()}/address/" },
        { 10,   $"{Blockchain.Avalanche.ExplorerBaseUrl()}/address/" },
        { 42,   $"{Blockchain.Gnosis.ExplorerBaseUrl()}/address/" },
        { 44,   $"{Blockchain.Moonbeam.ExplorerBaseUrl()}/address/" },
        { 46,   $"{Blockchain.Metis.ExplorerBaseUrl()}/address/" },
        { 48,   $"{Blockchain.LUKSO.ExplorerBaseUrl()}/address/" },
        { 49,   $"{Blockchain.Kava.ExplorerBaseUrl()}/account/" },
        { 76,   $"{Blockchain.Linea.ExplorerBaseUrl()}/address/" },
        { 87,   $"{Blockchain.Scroll.ExplorerBaseUrl()}/address/" },
        { 96,   $"{Blockchain.BNBBeaconChain.ExplorerBaseUrl()}/address/" },
        { 123,  $"{Blockchain.Mantle.ExplorerBaseUrl()}/address/" },
        { 122,  $"{Blockchain.Astar.ExplorerBaseUrl()}/account/" },
        { 127,  $"{Blockchain.Aurora.ExplorerBaseUrl()}/address/" },
        { 132,  $"{Blockchain.Acala.ExplorerBaseUrl()}/address/" },
        { 183,  $"{Blockchain.Sei.ExplorerBaseUrl()}/address/" },
        { 182,  $"{Blockchain.StepNetwork.ExplorerBaseUrl()}/address/" },
        { 184,  $"{Blockchain.Telos.ExplorerBaseUrl()}/address/" },
        { 119,  $"{Blockchain.Cronos.ExplorerBaseUrl()}/account/" },
        { 32,   $"{Blockchain.FlareNetwork.ExplorerBaseUrl()}/address/" },
        { 215,  $"{Blockchain.Dexalot.ExplorerBaseUrl()}/address/" },
        { 220,  $"{Blockchain.Core.ExplorerBaseUrl()}/address/" },
        { 219,  $"{Blockchain.ThunderCore.ExplorerBaseUrl()}/address/" }
    }.ToImmutableDictionary();
    // ---> Protocol icons
    internal static readonly ImmutableDictionary<int, string> ProtocolIconUrls = new Dictionary<int, string> {
        { Protocols.UniswapV1.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3c5bb60d-a012-470e-9db1-6ef0156a8300/public" },
        { Protocols.UniswapV2.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3c5bb60d-a012-470e-9db1-6ef0156a8300/public" },
        { Protocols.UniswapV3.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3c5bb60d-a012-470e-9db1-6ef0156a8300/public" },
        { Protocols.OpenSea.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/5eeda30d-8718-4e25-f385-c3b9586dd800/public" },
        { Protocols.SushiSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/e2d519c1-c868-4479-102a-4939cdfe1300/public" },
        { Protocols.PancakeSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/28e3ab23-f70c-45d6-bb9d-3fd581a87f00/public" },
        { Protocols.Biswap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/e411096c-cd4f-4dc0-fe56-344dc590e900/public" },
        { Protocols.QuickSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/f942eff7-ffa2-423a-08df-3e8b07521000/public" },
        { Protocols.ApeSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/9a501d6a-b92a-4608-d44c-cf2576a78700/public" },
        { Protocols.Curve.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/ee1c2d58-c268-481d-76ac-7f65d0f2a100/public" },
        { Protocols.Dfyn.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/92c5ed19-d81d-4203-15df-d367960ebb00/public" },
        { Protocols.Balancer.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/4fa27bda-c05d-4b64-b23b-29cf14692a00/public" },
        { Protocols.OneInch.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/892cbd01-d7fa-490f-8dda-205e0c844900/public" },
        { Protocols.ZeroX.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/ed4ea016-680a-41ff-f37e-aee7474e2e00/public" },
        { Protocols.ZapperFi.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/66a70c08-add3-4560-d988-4e5c08ad3b00/public" },
        { Protocols.MetaMask.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/cd067e3f-3e16-4399-5c3e-11b73ebfaa00/public" },
        { Protocols.ParaSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/98687b9d-006d-4e0a-9d70-93e5f9f99400/public" },
        { Protocols.Matcha.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/80c3b631-ac76-4f5c-5b43-0bad943fec00/public" },
        { Protocols.OrionProtocol.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/4e4531e3-d465-4ce1-8250-a32a1b7a1e00/public" },
        { Protocols.CowSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/47fa476a-3a80-4fab-5e34-d8986f34f400/public" },
        { Protocols.ENS.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/7efaff2b-6fb2-4f61-c579-087739dda900/public" },
        { Protocols.CoinbaseWallet.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/cb523216-8e88-42f8-b922-ea7701c11900/public" },
        { Protocols.TraderJoe.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/6433d099-f4d0-4e1f-b5c2-eeb6ba63dc00/public" },
        { Protocols.Pangolin.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3dd80673-6034-4969-9be5-86efcb65eb00/public" },
        { Protocols.ShibaSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b3c3552a-f00f-43c4-d364-b2ee3c3d0200/public" },
        { Protocols.Saros.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/8575df95-b8a0-454c-e835-ecd8c8365f00/public" },
        { Protocols.Solend.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/681f121b-e195-4119-d5bb-5cab7eb76100/public" },
        { Protocols.Serum.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/53f2ffe7-7b27-46ab-fc38-7ca41e269a00/public" },
        { Protocols.MagicEden.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/05fc6e6c-cea8-4fba-e91e-d0be65cd2300/public" },
        { Protocols.Saber.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3d281cc7-fb67-4d40-b75d-cf214e72a300/public" },
        { Protocols.Raydium.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/6f47964f-1e18-42af-1616-c568ceb39c00/public" },
        { Protocols.Orca.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/452d8933-6cbb-44c1-43f4-aab0d8525800/public" },
        { Protocols.NiftyGateway.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/7c101c54-9ee5-4d92-4c41-68e15d737500/public" },
        { Protocols.NFTLossHarvestooor.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/9fb5bc3a-7fed-427d-830f-e70c73caec00/public" },
        { Protocols.SwapFish.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/2a06e3f4-c3bd-418e-0ba4-45bbf1f6b000/public" },
        { Protocols.Camelot.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/e3fa3392-cca0-4086-e7f3-d4261acb2700/public" },
        { Protocols.GMX.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b6d491b9-c807-41f4-4631-2affaf7a4100/public" },
        { Protocols.Blur.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/0620d9f0-f6fb-4572-07a6-a9c8289ee400/public" },
        { Protocols.Dodo.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/8259bffa-577d-43ac-e4c6-f05a63370300/public" },
        { Protocols.Gem.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/edb210e2-9e9f-4bb8-02fb-c484769e5700/public" },
        { Protocols.KyberSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b4b6e222-25dd-4819-5568-a85f795e0000/public" },
        { Protocols.Rubicon.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/e141b9ea-d62b-4493-dfdf-dcf49f29d400/public" },
        { Protocols.LooksRare.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/23b32cb9-72d7-4107-92b2-76ae40454300/public" },
        { Protocols.X2Y2.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b16672a8-c29b-458c-45fe-04bbbf803700/public" },
        { Protocols.Velodrome.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/fcb97c67-b4d4-44bd-a5d0-f57497179200/public" },
        { Protocols.Jupiter.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/a5f901b6-73dd-4ba6-c1e5-5ae74f799400/public" },
        { Protocols.BeethovenX.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/97ef6b76-f308-4e89-b048-1537a0660000/public" },
        { Protocols.OpenBook.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/5dcf1d2d-2f95-44c3-f6f5-7f2ecebd7f00/public" },
        { Protocols.SpookySwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/c8c89de8-6161-4d39-07d3-f1ce04d81100/public" },
        { Protocols.SpiritSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/6dcf546a-c710-4a9d-f83c-3bf7a97d6300/public" },
        { Protocols.Trove.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/0d1eff46-2e0a-40a8-3519-866b2c714e00/public" },
        { Protocols.Tomb.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3866ac02-daec-46ce-eb53-75d6c14e0e00/public" },
        { Protocols.WigoSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/61236fc2-4708-4ed5-01a1-ebc73412bb00/public" },
        { Protocols.Solidly.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/89ef9e61-df0d-4a4b-9f78-f1924d30ea00/public" },
        { Protocols.Minswap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/36a9a999-b14f-4198-8b04-36500e479700/public" },
        { Protocols.FriendTech.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3d183315-69a0-4fcf-282b-f7ac8d57ae00/public" },
        { Protocols.BoggedFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3f304252-6544-4334-6bad-d54ad2008e00/public" },
        { Protocols.Rarible.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/9830bca7-a9e2-42dd-6913-a81890988c00/public" },
        { Protocols.SudoSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/222d95c5-3459-477a-87d9-b4b27b769200/public" },
        { Protocols.Lido.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/4a950370-e380-4c79-bc68-b9d048a13900/public" },
        { Protocols.RocketPool.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/28dbd91f-bef6-4a83-f94e-c81a98bbb900/public" },
        { Protocols.FraxFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/8037c93a-ca1e-4768-d1ac-b7c7c742b400/public" },
        { Protocols.StakeWise.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/dcb4903e-3428-42cf-eb4c-4b703862b500/public" },
        { Protocols.Stader.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/120e3c73-8086-41e9-75d5-b993c23bfa00/public" },
        { Protocols.Ankr.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/53168c69-0589-401a-a5f1-09b269b19500/public" },
        { Protocols.MarinadeFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b4b3047a-139a-4245-9d87-4d7dad486a00/public" },
        { Protocols.SlowProtocol.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/1d0ee1eb-28e3-4c35-b912-5ffdb6a8d400/public" },
        { Protocols.Jito.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/64dd606f-30a7-4647-0d5f-3224753abe00/public" },
        { Protocols.Kamino.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3987e405-a245-4ef5-1d30-0a091b05c900/public" },
        { Protocols.Monaco.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/698bec5c-494e-453b-4507-ce86eabbba00/public" },
        { Protocols.Hawksight.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/34848095-cc04-477c-7243-121deb944400/public" },
        { Protocols.Marginfi.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/250a7249-1c9e-4f17-496e-d3803c963900/public" },
        { Protocols.Drift.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/d2a88195-ecdc-4efd-28c5-c96f2b5a0000/public" },
        { Protocols.BlazeStake.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/077f547f-3ca6-4d4a-ee0e-f1f37e6f4800/public" },
        { Protocols.Helium.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/13fd69ed-9eb8-4ce1-ac89-1b3bc8755300/public" },
        { Protocols.YearnFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/6dd8073f-cfdd-4932-448d-6fb50efa4000/public" },
        { Protocols.PowerPool.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/957bfe81-bf31-4b93-c556-77022d39f000/public" },
        { Protocols.StargateFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/e4af3c09-279d-484f-8ffc-a03b49c28500/public" },
        { Protocols.BaoFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b5d7f538-b67f-44a9-56e1-d135a70c5a00/public" },
        { Protocols.Multichain.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/4eba1637-64e6-45ce-024a-f1a6d01ff800/public" },
        { Protocols.Synapse.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/d40f13f8-c514-40fe-f90d-9b27d7b09b00/public" },
        { Protocols.TransitSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/0394b778-ad5f-49e7-5716-733033fc7800/public" },
        { Protocols.Galxe.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/4277c6f0-ae41-4b1d-151d-5dee84dbef00/public" },
        { Protocols.UnstoppableDomains.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b036f6b5-93be-4dd9-5866-3bb006d18400/public" },
        { Protocols.Superfluid.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/96291d4a-3566-4a81-9b5e-2f768a113a00/public" },
        { Protocols.AdamantFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/137b0d5d-ab12-4b87-4d0f-e589f0eb0500/public" },
        { Protocols.Phoenix.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/447111dc-29c7-4086-6296-17ac4c51ec00/public" },
        { Protocols.StarAtlas.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/babed5d1-d8da-4bcf-ec37-5c5225fe3d00/public" },
        { Protocols.PolycatFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/332e6975-0896-40de-d493-e1f5a2b7b500/public" },
        { Protocols.AuguryFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/0877073c-9fa4-4d58-e457-88343bb07900/public" },
        { Protocols.Ramses.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/eee82a3d-ac42-402c-d709-b609e0137500/public" },
        { Protocols.Maestro.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/3ed4a92d-be7f-4aa5-2d97-10a54da76300/public" },
        { Protocols.BananaGun.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/d5eaec2c-a93d-4ef2-231e-2cb92bd55a00/public" },
        { Protocols.Pendle.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/acb395b3-0514-4ed1-7c76-d733c3ac2c00/public" },
        { Protocols.Meteora.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b7d75029-729e-40da-8626-a09fb9743300/public" },
        { Protocols.PumpFun.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/5a397d33-b04f-41de-532b-27f4f4197a00/public" },
        { Protocols.Rainbow.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/b9ba2493-98a7-4e55-4360-bd55b4e6c500/public" },
        { Protocols.Odos.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/e505d456-52ac-4556-35b2-e8eaeee0ce00/public" },
        { Protocols.FirebirdFinance.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/35d71773-ba6b-414d-daf0-439495be5b00/public" },
        { Protocols.MDex.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/da3c0655-b955-4e89-3c40-d8781217d100/public" },
        { Protocols.JulSwap.Value, "https://imagedelivery.net/IMAGES_ACCOUNT_HASH/f34a70d3-94eb-4578-c2f5-47617878a600/public" }
    }.ToImmutableDictionary();
}
