// The Value numbers below are this code's own numbering of the protocols: the server's protocol
// ids are not known here. They are stable (never reuse or renumber one), and the client and the
// stand-in servers must use the same numbers.
namespace DorvoVan.Blockchain.Protocols;

/// <summary>
/// Every protocol the client knows by name.
/// </summary>
public static class Protocols
{
    /// <summary>
    /// Values start at 1 and rise by one per field down to ZeroX = 101, in case-insensitive
    /// alphabetical order of the field names, so no protocol has Value 0. Each field is created
    /// once during type initialization and shared by every caller. A separately built Protocol with
    /// the same Value and Name is also equal to it, because a record compares by value.
    /// </summary>
    public static readonly Protocol AdamantFinance = new(1, "Adamant Finance");
    public static readonly Protocol Ankr = new(2, "Ankr");
    public static readonly Protocol ApeSwap = new(3, "ApeSwap");
    public static readonly Protocol AuguryFinance = new(4, "Augury Finance");
    public static readonly Protocol Balancer = new(5, "Balancer");
    public static readonly Protocol BananaGun = new(6, "Banana Gun");
    public static readonly Protocol BaoFinance = new(7, "Bao Finance");
    public static readonly Protocol BeethovenX = new(8, "Beethoven X");
    public static readonly Protocol Biswap = new(9, "Biswap");
    public static readonly Protocol BlazeStake = new(10, "BlazeStake");
    public static readonly Protocol Blur = new(11, "Blur");
    public static readonly Protocol BoggedFinance = new(12, "Bogged Finance");
    public static readonly Protocol Camelot = new(13, "Camelot");
    public static readonly Protocol CoinbaseWallet = new(14, "Coinbase Wallet");
    public static readonly Protocol CowSwap = new(15, "CoW Swap");
    public static readonly Protocol Curve = new(16, "Curve");
    public static readonly Protocol Dfyn = new(17, "Dfyn");
    /// <summary>
    /// Name is display text and can differ from the field name in case or spelling, as with "DODO"
    /// here, MDex, Marginfi, SudoSwap and FriendTech. Code that matches on Name has to use the text
    /// exactly as written.
    /// </summary>
    public static readonly Protocol Dodo = new(18, "DODO");
    public static readonly Protocol Drift = new(19, "Drift");
    public static readonly Protocol ENS = new(20, "ENS");
    public static readonly Protocol FirebirdFinance = new(21, "Firebird Finance");
    public static readonly Protocol FraxFinance = new(22, "Frax Finance");
    public static readonly Protocol FriendTech = new(23, "friend.tech");
    public static readonly Protocol Galxe = new(24, "Galxe");
    public static readonly Protocol Gem = new(25, "Gem");
    /// <summary>
    /// The field-name sort ignores case: Gem (25) comes before GMX (26), Matcha (40) before MDex
    /// (41), and NFTLossHarvestooor (47) before NiftyGateway (48), since "nftl" sorts before
    /// "nift".
    /// </summary>
    public static readonly Protocol GMX = new(26, "GMX");
    public static readonly Protocol Hawksight = new(27, "Hawksight");
    public static readonly Protocol Helium = new(28, "Helium");
    public static readonly Protocol Jito = new(29, "Jito");
    public static readonly Protocol JulSwap = new(30, "JulSwap");
    public static readonly Protocol Jupiter = new(31, "Jupiter");
    public static readonly Protocol Kamino = new(32, "Kamino");
    public static readonly Protocol KyberSwap = new(33, "KyberSwap");
    public static readonly Protocol Lido = new(34, "Lido");
    public static readonly Protocol LooksRare = new(35, "LooksRare");
    public static readonly Protocol Maestro = new(36, "Maestro");
    public static readonly Protocol MagicEden = new(37, "Magic Eden");
    public static readonly Protocol Marginfi = new(38, "marginfi");
    public static readonly Protocol MarinadeFinance = new(39, "Marinade Finance");
    public static readonly Protocol Matcha = new(40, "Matcha");
    public static readonly Protocol MDex = new(41, "MDEX");
    public static readonly Protocol MetaMask = new(42, "MetaMask");
    public static readonly Protocol Meteora = new(43, "Meteora");
    public static readonly Protocol Minswap = new(44, "Minswap");
    public static readonly Protocol Monaco = new(45, "Monaco");
    public static readonly Protocol Multichain = new(46, "Multichain");
    public static readonly Protocol NFTLossHarvestooor = new(47, "NFT Loss Harvestooor");
    public static readonly Protocol NiftyGateway = new(48, "Nifty Gateway");
    public static readonly Protocol Odos = new(49, "Odos");
    /// <summary>
    /// A C# identifier cannot begin with a digit, so "1inch" is filed under OneInch and numbered
    /// where that spelling sorts, between Odos (49) and OpenBook (51). ZeroX ("0x") is named the
    /// same way and lands last.
    /// </summary>
    public static readonly Protocol OneInch = new(50, "1inch");
    public static readonly Protocol OpenBook = new(51, "OpenBook");
    public static readonly Protocol OpenSea = new(52, "OpenSea");
    public static readonly Protocol Orca = new(53, "Orca");
    public static readonly Protocol OrionProtocol = new(54, "Orion Protocol");
    public static readonly Protocol PancakeSwap = new(55, "PancakeSwap");
    public static readonly Protocol Pangolin = new(56, "Pangolin");
    public static readonly Protocol ParaSwap = new(57, "ParaSwap");
    public static readonly Protocol Pendle = new(58, "Pendle");
    public static readonly Protocol Phoenix = new(59, "Phoenix");
    public static readonly Protocol PolycatFinance = new(60, "Polycat Finance");
    public static readonly Protocol PowerPool = new(61, "PowerPool");
    public static readonly Protocol PumpFun = new(62, "Pump.fun");
    public static readonly Protocol QuickSwap = new(63, "QuickSwap");
    public static readonly Protocol Rainbow = new(64, "Rainbow");
    public static readonly Protocol Ramses = new(65, "Ramses");
    public static readonly Protocol Rarible = new(66, "Rarible");
    public static readonly Protocol Raydium = new(67, "Raydium");
    public static readonly Protocol RocketPool = new(68, "Rocket Pool");
    public static readonly Protocol Rubicon = new(69, "Rubicon");
    public static readonly Protocol Saber = new(70, "Saber");
    public static readonly Protocol Saros = new(71, "Saros");
    public static readonly Protocol Serum = new(72, "Serum");
    public static readonly Protocol ShibaSwap = new(73, "ShibaSwap");
    public static readonly Protocol SlowProtocol = new(74, "Slow Protocol");
    public static readonly Protocol Solend = new(75, "Solend");
    public static readonly Protocol Solidly = new(76, "Solidly");
    public static readonly Protocol SpiritSwap = new(77, "SpiritSwap");
    public static readonly Protocol SpookySwap = new(78, "SpookySwap");
    public static readonly Protocol Stader = new(79, "Stader");
    public static readonly Protocol StakeWise = new(80, "StakeWise");
    public static readonly Protocol StarAtlas = new(81, "Star Atlas");
    public static readonly Protocol StargateFinance = new(82, "Stargate Finance");
    public static readonly Protocol SudoSwap = new(83, "sudoswap");
    public static readonly Protocol Superfluid = new(84, "Superfluid");
    public static readonly Protocol SushiSwap = new(85, "SushiSwap");
    public static readonly Protocol SwapFish = new(86, "SwapFish");
    public static readonly Protocol Synapse = new(87, "Synapse");
    public static readonly Protocol Tomb = new(88, "Tomb");
    public static readonly Protocol TraderJoe = new(89, "Trader Joe");
    public static readonly Protocol TransitSwap = new(90, "Transit Swap");
    public static readonly Protocol Trove = new(91, "Trove");
    /// <summary>
    /// Each Uniswap version is its own protocol with its own Value (92, 93, 94), so equality and
    /// lookups by Value treat them as unrelated. Grouping them needs code that names all three.
    /// </summary>
    public static readonly Protocol UniswapV1 = new(92, "Uniswap V1");
    public static readonly Protocol UniswapV2 = new(93, "Uniswap V2");
    public static readonly Protocol UniswapV3 = new(94, "Uniswap V3");
    public static readonly Protocol UnstoppableDomains = new(95, "Unstoppable Domains");
    public static readonly Protocol Velodrome = new(96, "Velodrome");
    public static readonly Protocol WigoSwap = new(97, "WigoSwap");
    public static readonly Protocol X2Y2 = new(98, "X2Y2");
    public static readonly Protocol YearnFinance = new(99, "Yearn Finance");
    public static readonly Protocol ZapperFi = new(100, "Zapper");
    /// <summary>
    /// 101 is the highest Value in use. A protocol added later takes 102 even if its name sorts
    /// earlier, because renumbering to keep the alphabetical run would move the stable ids. Nothing
    /// here checks that two fields do not share a Value.
    /// </summary>
    public static readonly Protocol ZeroX = new(101, "0x");

    /// <summary>
    /// Holds the 101 fields in Value order, 1 to 101, so All.First(p =&gt; p.Value == 55) returns
    /// PancakeSwap. It depends on static initializers running in the order they are written:
    /// declared above the fields, this collection would capture null for every entry. The list is
    /// written out by hand, not gathered from the fields, so a new protocol has to be added here as
    /// well. Callers see only an IEnumerable, so they cannot add to it through this type.
    /// </summary>
    public static IEnumerable<Protocol> All { get; } =
    [
        AdamantFinance,
        Ankr,
        ApeSwap,
        AuguryFinance,
        Balancer,
        BananaGun,
        BaoFinance,
        BeethovenX,
        Biswap,
        BlazeStake,
        Blur,
        BoggedFinance,
        Camelot,
        CoinbaseWallet,
        CowSwap,
        Curve,
        Dfyn,
        Dodo,
        Drift,
        ENS,
        FirebirdFinance,
        FraxFinance,
        FriendTech,
        Galxe,
        Gem,
        GMX,
        Hawksight,
        Helium,
        Jito,
        JulSwap,
        Jupiter,
        Kamino,
        KyberSwap,
        Lido,
        LooksRare,
        Maestro,
        MagicEden,
        Marginfi,
        MarinadeFinance,
        Matcha,
        MDex,
        MetaMask,
        Meteora,
        Minswap,
        Monaco,
        Multichain,
        NFTLossHarvestooor,
        NiftyGateway,
        Odos,
        OneInch,
        OpenBook,
        OpenSea,
        Orca,
        OrionProtocol,
        PancakeSwap,
        Pangolin,
        ParaSwap,
        Pendle,
        Phoenix,
        PolycatFinance,
        PowerPool,
        PumpFun,
        QuickSwap,
        Rainbow,
        Ramses,
        Rarible,
        Raydium,
        RocketPool,
        Rubicon,
        Saber,
        Saros,
        Serum,
        ShibaSwap,
        SlowProtocol,
        Solend,
        Solidly,
        SpiritSwap,
        SpookySwap,
        Stader,
        StakeWise,
        StarAtlas,
        StargateFinance,
        SudoSwap,
        Superfluid,
        SushiSwap,
        SwapFish,
        Synapse,
        Tomb,
        TraderJoe,
        TransitSwap,
        Trove,
        UniswapV1,
        UniswapV2,
        UniswapV3,
        UnstoppableDomains,
        Velodrome,
        WigoSwap,
        X2Y2,
        YearnFinance,
        ZapperFi,
        ZeroX
    ];
}
