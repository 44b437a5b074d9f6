/*
 * Lists the blockchains the UI state can refer to, each with an explicit integer value. Members
 * may carry up to three attributes from the common enum-attribute namespace: IconUrl, PlatformId
 * and ExplorerBaseUrl, each holding one value. Many members carry none and others only one or two,
 * so any lookup of an attribute has to allow for a member without it. The data sits on the members
 * themselves, so adding details for a chain means editing this enum.
 */
namespace DorvoVan.UI.State.Features.Global.Assets.Enums;

using DorvoVan.UI.Common.Enums.Attributes;

/// <summary>
/// Every member has an explicit value, so its number stays fixed wherever it is declared; a new
/// member needs a number not yet used, and renumbering an existing member changes which member any
/// stored integer maps back to.
/// </summary>
public enum Blockchain
{
    /// <summary>
    /// PlatformId is a number separate from the member's own value: Ethereum is 0 but carries
    /// PlatformId 75, Bitcoin is 1 with 77, and LiteCoin is 4 with 76, so the two must not be used
    /// in place of each other. No two members share a PlatformId value.
    /// </summary>
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/a6e0b4e2-eab8-4890-8af6-2d52e089f800/public")]
    [PlatformId(75)]
    [ExplorerBaseUrl("https://etherscan.io")]
    Ethereum = 0,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/4698ebd9-1f7c-409c-92c4-7a3c4626ab00/public")]
    [PlatformId(77)]
    [ExplorerBaseUrl("https://mempool.space")]
    Bitcoin = 1,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/b1a66da0-34f2-44a6-c3c3-8cad1b212c00/public")]
    BitcoinCash = 2,

    /// <summary>
    /// BitcoinSV has no attributes at all, so it has no icon, platform number or explorer base
    /// attached.
    /// </summary>
    BitcoinSV = 3,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/09b1362b-f489-481e-97a1-e6b799894b00/public")]
    [PlatformId(76)]
    [ExplorerBaseUrl("https://litecoinblockexplorer.net")]
    LiteCoin = 4,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/05f3da00-c004-4e1b-49be-5e13b9a6df00/public")]
    [PlatformId(78)]
    [ExplorerBaseUrl("https://www.bscscan.com")]
    BinanceSmartChain = 5,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/6bfcd7e8-6b47-4cea-637b-ed882196a600/public")]
    [PlatformId(79)]
    [ExplorerBaseUrl("https://polygonscan.com")]
    Polygon = 6,

    /// <summary>
    /// Attribute order has no meaning in C#; here ExplorerBaseUrl comes before PlatformId, while
    /// Ethereum lists them the other way, and both read the same.
    /// </summary>
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/0f8ce888-a78a-435d-c48d-44eebc447700/public")]
    [ExplorerBaseUrl("https://snowtrace.io")]
    [PlatformId(84)]
    Avalanche = 7,

    [IconUrl(" https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/5678d125-19ac-4325-d489-ee37e58a7800/public")]
    [ExplorerBaseUrl("https://solana.fm")]
    [PlatformId(80)]
    Solana = 8,

    [PlatformId(437)]
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/419bf48f-c739-43e9-1ac9-02c8148fd700/public")]
    [ExplorerBaseUrl("https://arbiscan.io")]
    Arbitrum = 9,

    /// <summary>
    /// ArbitrumNova has a PlatformId and an explorer base but no IconUrl, an example of a member
    /// with only part of the attribute set.
    /// </summary>
    [PlatformId(438)]
    [ExplorerBaseUrl("https://nova.arbiscan.io")]
    ArbitrumNova = 10,

    [PlatformId(83)]
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/64a4a1dc-655f-4dd8-d4f0-45fb34ef7b00/public")]
    [ExplorerBaseUrl("https://ftmscan.com")]
    Fantom = 11,

    [PlatformId(439)]
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/7a73f411-5426-4ae8-0d4e-ec8b34ec2500/public")]
    [ExplorerBaseUrl("https://optimistic.etherscan.io")]
    Optimism = 12,

    [PlatformId(440)]
    [ExplorerBaseUrl("https://explorer.harmony.one")]
    Harmony = 13,

    /// <summary>
    /// From Celo through Algorand only PlatformId is given: these members have a number but neither
    /// icon nor explorer base.
    /// </summary>
    [PlatformId(441)]
    Celo = 14,

    [PlatformId(442)]
    Gnosis = 15,

    [PlatformId(443)]
    Algorand = 16,

    [ExplorerBaseUrl("https://livenet.xrpl.org")]
    [PlatformId(453)]
    Ripple = 17,

    /// <summary>
    /// NEO and DASH carry no attributes; many later entries follow the same pattern, one per line.
    /// </summary>
    NEO = 18,
    DASH = 19,

    [ExplorerBaseUrl("https://cardanoscan.io")]
    [PlatformId(81)]
    Cardano = 20,

    EthereumClassic = 21,
    VeChain = 22,

    [PlatformId(458)]
    Tron = 23,

    EOS = 24,
    BNBBeaconChain = 25,
    Waves = 26,

    [ExplorerBaseUrl("https://tzkt.io")]
    [PlatformId(462)]
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/ddd87f6b-840d-4e4f-b0cb-5b7edf77a000/public")]
    Tezos = 27,

    [PlatformId(463)]
    Stellar = 28,
    DigiByte = 29,
    IOTA = 30,

    [PlatformId(466)]
    Polkadot = 31,

    [PlatformId(467)]
    [ExplorerBaseUrl("https://www.mintscan.io/cosmos")]
    Cosmos = 32,

    Ontology = 33,
    Nano = 34,
    Zilliqa = 35,
    ZCash = 36,
    BandChain = 37,

    /// <summary>
    /// Doge has an explorer base but no PlatformId, the reverse of Celo, so the three attributes
    /// vary independently per member.
    /// </summary>
    [ExplorerBaseUrl("https://dogechain.info")]
    Doge = 38,

    MultiversX = 39,
    Kusama = 40,
    Heco = 41,

    [PlatformId(477)]
    [ExplorerBaseUrl("https://moonriver.moonscan.io")]
    Moonriver = 42,

    TerraClassic = 43,

    [PlatformId(479)]
    [ExplorerBaseUrl("https://cronoscan.com")]
    Cronos = 44,

    BobaNetwork = 45,

    [PlatformId(481)]
    [ExplorerBaseUrl("https://andromeda-explorer.metis.io")]
    Metis = 46,

    Klaytn = 47,

    [PlatformId(483)]
    [ExplorerBaseUrl("https://explorer.aurora.dev")]
    Aurora = 48,

    [PlatformId(484)]
    [ExplorerBaseUrl("https://www.mintscan.io/evmos")]
    Evmos = 49,

    [PlatformId(486)]
    Aptos = 50,

    Bitgert = 51,
    Factom = 52,
    OpenLedger = 53,
    MetaverseETP = 54,
    NEM = 55,
    Findora = 56,
    ICON = 57,
    Stratis = 58,
    Theta = 59,
    Nuls = 60,
    Qtum = 61,
    NXT = 62,
    Ardor = 63,
    Godwoken = 64,
    Omni = 65,
    Counterparty = 66,
    Chiliz = 67,
    BitShares = 68,
    Sero = 69,
    ZenithChain = 70,
    Komodo = 71,
    Libre = 72,
    Achain = 73,
    Vite = 74,
    GoChain = 75,

    [PlatformId(496)]
    [ExplorerBaseUrl("https://bttcscan.com")]
    BitTorrent = 76,

    Enecuum = 77,
    Mdex = 78,
    HuobiChain = 79,
    BitkubChain = 80,
    PolisChain = 81,
    DeFiChain = 82,
    FusionNetwork = 83,
    CelerNetwork = 84,
    ProofOfMemes = 85,
    Telos = 86,

    [PlatformId(499)]
    [ExplorerBaseUrl("https://explorer.kcc.io/en")]
    KucoinCommunityChain = 87,

    MintMe = 88,
    Bitcichain = 89,
    Kava = 90,
    Yocoin = 91,
    NearProtocol = 92,
    MixinNetwork = 93,
    IoTeX = 94,
    ArbitrumOne = 95,

    /// <summary>
    /// Ronin's PlatformId 85 sits among the low numbers of early members such as Ethereum's 75,
    /// although its own value is 96, so the PlatformId sequence does not follow declaration order.
    /// </summary>
    [PlatformId(85)]
    [ExplorerBaseUrl("https://app.roninchain.com")]
    Ronin = 96,

    Exosama = 97,
    Osmosis = 98,
    Sora = 99,
    Secret = 100,
    Thorchain = 101,
    Elrond = 102,
    WemixNetwork = 103,
    SmartBCH = 104,
    TomoChain = 105,
    Radix = 106,

    [PlatformId(501)]
    [ExplorerBaseUrl("https://explorer-mainnet-cardano-evm.c1.milkomeda.com")]
    MilkomedaCardano = 107,

    Acala = 108,
    DFKChain = 109,
    Everscale = 110,
    SXNetwork = 111,
    Cube = 112,
    Matrix = 113,
    Conflux = 114,
    Elastos = 115,
    Echelon = 116,
    Hydra = 117,
    CoinExSmartChain = 118,

    /// <summary>
    /// HederaHashgraph carries PlatformId 598 while Astar and Moonbeam, just after it, use 497 and
    /// 493, again showing no ordering link between the two numbering schemes.
    /// </summary>
    [PlatformId(598)]
    [ExplorerBaseUrl("https://hashscan.io/mainnet")]
    HederaHashgraph = 119,

    KardiaChain = 120,
    EthereumPoW = 121,

    [PlatformId(497)]
    [ExplorerBaseUrl("https://astar.subscan.io")]
    Astar = 122,

    [PlatformId(493)]
    [ExplorerBaseUrl("https://moonscan.io")]
    Moonbeam = 123,

    HooSmartChain = 124,

    [PlatformId(502)]
    [ExplorerBaseUrl("https://www.oasisscan.com")]
    Oasis = 125,

    Skale = 126,

    [PlatformId(495)]
    [ExplorerBaseUrl("https://flare-explorer.flare.network")]
    FlareNetwork = 127,

    Stacks = 128,
    StepNetwork = 129,
    ShibChain = 130,
    XDCNetwork = 131,

    [PlatformId(494)]
    [ExplorerBaseUrl("https://songbird-explorer.flare.network")]
    Songbird = 132,

    Kadena = 133,

    [PlatformId(503)]
    RootstockRSK = 134,

    XDAI = 135,
    FunctionX = 136,
    RedlightChain = 137,
    ThunderCore = 138,
    ShidenNetwork = 139,
    Oasys = 140,
    Energi = 141,
    Meter = 142,
    SyscoinNEVM = 143,
    Velas = 144,
    OKExChain = 145,
    ONUS = 146,
    Empire = 147,
    Canto = 148,
    Fuse = 149,
    Tombchain = 150,
    Core = 151,
    Terra = 152,
    Excoincial = 153,
    TON = 154,
    IonChain = 155,
    Karura = 156,
    Berith = 157,
    NervosNetwork = 158,
    DogeChain = 159,
    MultiVac = 160,
    Ubiq = 161,
    Candle = 162,
    EnergyWebChain = 163,
    EthereumFair = 164,
    Obyte = 165,
    EcoChain = 166,
    Odin = 167,
    WanChain = 168,
    Apollo = 169,
    Chia = 170,
    Alvey = 171,
    PulseChain = 172,
    RegenNetwork = 173,
    LoopSmartChain = 174,
    BlockMeta = 175,
    Whitecoin = 176,
    Vexanium = 177,
    Quras = 178,
    Monero = 179,
    InternetComputer = 180,

    [PlatformId(498)]
    [ExplorerBaseUrl("https://avascan.info/blockchain/dexalot")]
    Dexalot = 181,

    /// <summary>
    /// From Palm onward most members that have attributes also carry an IconUrl; Palm, Base and
    /// Zora have all three.
    /// </summary>
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/1ee20a58-11c1-4f36-cfaa-b7adfa700c00/public")]
    [PlatformId(504)]
    [ExplorerBaseUrl("https://explorer.palm.io")]
    Palm = 182,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/c2c32351-0bd6-481e-1103-9a0f47629000/public")]
    [PlatformId(505)]
    [ExplorerBaseUrl("https://basescan.org")]
    Base = 183,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/85476563-d44f-42dc-9e4d-94b5a3457100/public")]
    [PlatformId(563)]
    [ExplorerBaseUrl("https://explorer.zora.energy")]
    Zora = 184,

    MicroVisionChain = 185,
    Bittensor = 186,
    OctaSpace = 187,
    VaraNetwork = 188,
    Satox = 189,
    Sei = 190,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/48f05b0d-b473-462c-6e11-00402f247800/public")]
    [PlatformId(566)]
    [ExplorerBaseUrl("https://suiscan.xyz/mainnet")]
    Sui = 191,

    Kaspa = 192,
    Dovi = 193,
    Neoxa = 194,
    Pyrin = 195,
    CrescentNetwork = 196,
    XPRNetwork = 197,
    Centrifuge = 198,
    LUKSO = 199,

    /// <summary>
    /// No member has the value 200: LUKSO is 199 and KyveNetwork is 201, so casting the integer 200
    /// to this enum gives a value that matches no named member, since C# does not check such casts.
    /// </summary>
    KyveNetwork = 201,
    Flux = 202,
    Mainnetz = 203,
    UniqueNetwork = 204,
    ZephyrProtocol = 205,
    Neurai = 206,

    /// <summary>
    /// From ZksyncEra through Merlin each member has IconUrl and PlatformId but no ExplorerBaseUrl.
    /// </summary>
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/146ac537-cf81-4be3-9ee8-519ddea05600/public")]
    [PlatformId(599)]
    ZksyncEra = 207,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/21ed879d-73bd-4732-5f07-9250d2aab700/public")]
    [PlatformId(600)]
    PolygonZkEVM = 208,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/d8277899-6db1-4e1c-3db2-0fb1405e2e00/public")]
    [PlatformId(601)]
    Linea = 209,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/5e2ebd4c-78ac-4ce1-bccf-76102c545b00/public")]
    [PlatformId(602)]
    Scroll = 210,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/d8be5d96-4202-44aa-0b61-d7b5cdcbc600/public")]
    [PlatformId(603)]
    Blast = 211,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/bd79756a-643f-4b0a-76c4-1a5c3cc47700/public")]
    [PlatformId(604)]
    Mode = 212,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/87df08f0-636f-4407-1631-ce9d7a671800/public")]
    [PlatformId(605)]
    Mantle = 213,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/2f9a8578-0b13-460e-5dc7-1e255ec24700/public")]
    [PlatformId(610)]
    Merlin = 214,

    /// <summary>
    /// Celestia's PlatformId 609 is lower than Merlin's 610 just above it, so PlatformId values do
    /// not increase even among the newest members.
    /// </summary>
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/b5969bac-2e51-492a-31c9-81183e3ea800/public")]
    [PlatformId(609)]
    [ExplorerBaseUrl("https://www.mintscan.io/celestia")]
    Celestia = 215,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/b635c573-e392-4e66-7dc4-e9509eff5800/public")]
    [PlatformId(613)]
    Fraxtal = 216,

    /// <summary>
    /// Hyperliquid carries only a PlatformId, breaking the run of members with icons around it.
    /// </summary>
    [PlatformId(615)]
    Hyperliquid = 217,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/5292f93e-680d-4506-9bd7-d4dde77dba00/public")]
    [PlatformId(616)]
    OpBnb = 218,

    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/5c726f9d-63b3-4bac-b379-aa0fbbd4e200/public")]
    [PlatformId(612)]
    [ExplorerBaseUrl("https://blockscout.lisk.com")]
    Lisk = 219,

    /// <summary>
    /// Akash, at 220, has the highest value; a new chain takes a number above it or the unused 200,
    /// not one already assigned.
    /// </summary>
    [IconUrl("https://imagedelivery.net/731Qx65yQnzbRsALhafqFg/0f745cd1-72ac-4f07-09d4-1808dd6a0300/public")]
    [PlatformId(607)]
    [ExplorerBaseUrl("https://www.mintscan.io/akash")]
    Akash = 220,
}
