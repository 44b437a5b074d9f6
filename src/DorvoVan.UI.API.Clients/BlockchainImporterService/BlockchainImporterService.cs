
namespace DorvoVan.UI.API.Clients.BlockchainImporterService
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum Blockchain
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Ethereum")]
        Ethereum = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Bitcoin")]
        Bitcoin = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"BitcoinCash")]
        BitcoinCash = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"BitcoinSV")]
        BitcoinSV = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Litecoin")]
        Litecoin = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"BinanceSmartChain")]
        BinanceSmartChain = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"Polygon")]
        Polygon = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"AvalancheCChain")]
        AvalancheCChain = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"Solana")]
        Solana = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"Arbitrum")]
        Arbitrum = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"ArbitrumNova")]
        ArbitrumNova = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"Fantom")]
        Fantom = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"Optimism")]
        Optimism = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"Harmony")]
        Harmony = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"Celo")]
        Celo = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"Gnosis")]
        Gnosis = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"Algorand")]
        Algorand = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"Ripple")]
        Ripple = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"NEO")]
        NEO = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"DASH")]
        DASH = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"Cardano")]
        Cardano = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"EthereumClassic")]
        EthereumClassic = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"VeChain")]
        VeChain = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"Tron")]
        Tron = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"EOS")]
        EOS = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"BNBBeaconChain")]
        BNBBeaconChain = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"Waves")]
        Waves = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"Tezos")]
        Tezos = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"Stellar")]
        Stellar = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"DigiByte")]
        DigiByte = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"IOTA")]
        IOTA = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"Polkadot")]
        Polkadot = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"Cosmos")]
        Cosmos = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"Ontology")]
        Ontology = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"Nano")]
        Nano = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"Zilliqa")]
        Zilliqa = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"ZCash")]
        ZCash = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"BandChain")]
        BandChain = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"Doge")]
        Doge = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"MultiversX")]
        MultiversX = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"Kusama")]
        Kusama = 40,

        [System.Runtime.Serialization.EnumMember(Value = @"Heco")]
        Heco = 41,

        [System.Runtime.Serialization.EnumMember(Value = @"Moonriver")]
        Moonriver = 42,

        [System.Runtime.Serialization.EnumMember(Value = @"TerraClassic")]
        TerraClassic = 43,

        [System.Runtime.Serialization.EnumMember(Value = @"Cronos")]
        Cronos = 44,

        [System.Runtime.Serialization.EnumMember(Value = @"BobaNetwork")]
        BobaNetwork = 45,

        [System.Runtime.Serialization.EnumMember(Value = @"Metis")]
        Metis = 46,

        [System.Runtime.Serialization.EnumMember(Value = @"Klaytn")]
        Klaytn = 47,

        [System.Runtime.Serialization.EnumMember(Value = @"Aurora")]
        Aurora = 48,

        [System.Runtime.Serialization.EnumMember(Value = @"Evmos")]
        Evmos = 49,

        [System.Runtime.Serialization.EnumMember(Value = @"Aptos")]
        Aptos = 50,

        [System.Runtime.Serialization.EnumMember(Value = @"Bitgert")]
        Bitgert = 51,

        [System.Runtime.Serialization.EnumMember(Value = @"Factom")]
        Factom = 52,

        [System.Runtime.Serialization.EnumMember(Value = @"OpenLedger")]
        OpenLedger = 53,

        [System.Runtime.Serialization.EnumMember(Value = @"MetaverseETP")]
        MetaverseETP = 54,

        [System.Runtime.Serialization.EnumMember(Value = @"NEM")]
        NEM = 55,

        [System.Runtime.Serialization.EnumMember(Value = @"Findora")]
        Findora = 56,

        [System.Runtime.Serialization.EnumMember(Value = @"ICON")]
        ICON = 57,

        [System.Runtime.Serialization.EnumMember(Value = @"Stratis")]
        Stratis = 58,

        [System.Runtime.Serialization.EnumMember(Value = @"Theta")]
        Theta = 59,

        [System.Runtime.Serialization.EnumMember(Value = @"Nuls")]
        Nuls = 60,

        [System.Runtime.Serialization.EnumMember(Value = @"Qtum")]
        Qtum = 61,

        [System.Runtime.Serialization.EnumMember(Value = @"NXT")]
        NXT = 62,

        [System.Runtime.Serialization.EnumMember(Value = @"Ardor")]
        Ardor = 63,

        [System.Runtime.Serialization.EnumMember(Value = @"Godwoken")]
        Godwoken = 64,

        [System.Runtime.Serialization.EnumMember(Value = @"Omni")]
        Omni = 65,

        [System.Runtime.Serialization.EnumMember(Value = @"Counterparty")]
        Counterparty = 66,

        [System.Runtime.Serialization.EnumMember(Value = @"Chiliz")]
        Chiliz = 67,

        [System.Runtime.Serialization.EnumMember(Value = @"BitShares")]
        BitShares = 68,

        [System.Runtime.Serialization.EnumMember(Value = @"Sero")]
        Sero = 69,

        [System.Runtime.Serialization.EnumMember(Value = @"ZenithChain")]
        ZenithChain = 70,

        [System.Runtime.Serialization.EnumMember(Value = @"Komodo")]
        Komodo = 71,

        [System.Runtime.Serialization.EnumMember(Value = @"Libre")]
        Libre = 72,

        [System.Runtime.Serialization.EnumMember(Value = @"Achain")]
        Achain = 73,

        [System.Runtime.Serialization.EnumMember(Value = @"Vite")]
        Vite = 74,

        [System.Runtime.Serialization.EnumMember(Value = @"GoChain")]
        GoChain = 75,

        [System.Runtime.Serialization.EnumMember(Value = @"BitTorrent")]
        BitTorrent = 76,

        [System.Runtime.Serialization.EnumMember(Value = @"Enecuum")]
        Enecuum = 77,

        [System.Runtime.Serialization.EnumMember(Value = @"Mdex")]
        Mdex = 78,

        [System.Runtime.Serialization.EnumMember(Value = @"HuobiChain")]
        HuobiChain = 79,

        [System.Runtime.Serialization.EnumMember(Value = @"BitkubChain")]
        BitkubChain = 80,

        [System.Runtime.Serialization.EnumMember(Value = @"PolisChain")]
        PolisChain = 81,

        [System.Runtime.Serialization.EnumMember(Value = @"DeFiChain")]
        DeFiChain = 82,

        [System.Runtime.Serialization.EnumMember(Value = @"FusionNetwork")]
        FusionNetwork = 83,

        [System.Runtime.Serialization.EnumMember(Value = @"CelerNetwork")]
        CelerNetwork = 84,

        [System.Runtime.Serialization.EnumMember(Value = @"ProofOfMemes")]
        ProofOfMemes = 85,

        [System.Runtime.Serialization.EnumMember(Value = @"Telos")]
        Telos = 86,

        [System.Runtime.Serialization.EnumMember(Value = @"KucoinCommunityChain")]
        KucoinCommunityChain = 87,

        [System.Runtime.Serialization.EnumMember(Value = @"MintMe")]
        MintMe = 88,

        [System.Runtime.Serialization.EnumMember(Value = @"Bitcichain")]
        Bitcichain = 89,

        [System.Runtime.Serialization.EnumMember(Value = @"Kava")]
        Kava = 90,

        [System.Runtime.Serialization.EnumMember(Value = @"Yocoin")]
        Yocoin = 91,

        [System.Runtime.Serialization.EnumMember(Value = @"NearProtocol")]
        NearProtocol = 92,

        [System.Runtime.Serialization.EnumMember(Value = @"MixinNetwork")]
        MixinNetwork = 93,

        [System.Runtime.Serialization.EnumMember(Value = @"IoTeX")]
        IoTeX = 94,

        [System.Runtime.Serialization.EnumMember(Value = @"ArbitrumOne")]
        ArbitrumOne = 95,

        [System.Runtime.Serialization.EnumMember(Value = @"Ronin")]
        Ronin = 96,

        [System.Runtime.Serialization.EnumMember(Value = @"Exosama")]
        Exosama = 97,

        [System.Runtime.Serialization.EnumMember(Value = @"Osmosis")]
        Osmosis = 98,

        [System.Runtime.Serialization.EnumMember(Value = @"Sora")]
        Sora = 99,

        [System.Runtime.Serialization.EnumMember(Value = @"Secret")]
        Secret = 100,

        [System.Runtime.Serialization.EnumMember(Value = @"Thorchain")]
        Thorchain = 101,

        [System.Runtime.Serialization.EnumMember(Value = @"Elrond")]
        Elrond = 102,

        [System.Runtime.Serialization.EnumMember(Value = @"WemixNetwork")]
        WemixNetwork = 103,

        [System.Runtime.Serialization.EnumMember(Value = @"SmartBCH")]
        SmartBCH = 104,

        [System.Runtime.Serialization.EnumMember(Value = @"TomoChain")]
        TomoChain = 105,

        [System.Runtime.Serialization.EnumMember(Value = @"Radix")]
        Radix = 106,

        [System.Runtime.Serialization.EnumMember(Value = @"MilkomedaCardano")]
        MilkomedaCardano = 107,

        [System.Runtime.Serialization.EnumMember(Value = @"Acala")]
        Acala = 108,

        [System.Runtime.Serialization.EnumMember(Value = @"DFKChain")]
        DFKChain = 109,

        [System.Runtime.Serialization.EnumMember(Value = @"Everscale")]
        Everscale = 110,

        [System.Runtime.Serialization.EnumMember(Value = @"SXNetwork")]
        SXNetwork = 111,

        [System.Runtime.Serialization.EnumMember(Value = @"Cube")]
        Cube = 112,

        [System.Runtime.Serialization.EnumMember(Value = @"Matrix")]
        Matrix = 113,

        [System.Runtime.Serialization.EnumMember(Value = @"Conflux")]
        Conflux = 114,

        [System.Runtime.Serialization.EnumMember(Value = @"Elastos")]
        Elastos = 115,

        [System.Runtime.Serialization.EnumMember(Value = @"Echelon")]
        Echelon = 116,

        [System.Runtime.Serialization.EnumMember(Value = @"Hydra")]
        Hydra = 117,

        [System.Runtime.Serialization.EnumMember(Value = @"CoinExSmartChain")]
        CoinExSmartChain = 118,

        [System.Runtime.Serialization.EnumMember(Value = @"HederaHashgraph")]
        HederaHashgraph = 119,

        [System.Runtime.Serialization.EnumMember(Value = @"KardiaChain")]
        KardiaChain = 120,

        [System.Runtime.Serialization.EnumMember(Value = @"EthereumPoW")]
        EthereumPoW = 121,

        [System.Runtime.Serialization.EnumMember(Value = @"Astar")]
        Astar = 122,

        [System.Runtime.Serialization.EnumMember(Value = @"Moonbeam")]
        Moonbeam = 123,

        [System.Runtime.Serialization.EnumMember(Value = @"HooSmartChain")]
        HooSmartChain = 124,

        [System.Runtime.Serialization.EnumMember(Value = @"Oasis")]
        Oasis = 125,

        [System.Runtime.Serialization.EnumMember(Value = @"Skale")]
        Skale = 126,

        [System.Runtime.Serialization.EnumMember(Value = @"FlareNetwork")]
        FlareNetwork = 127,

        [System.Runtime.Serialization.EnumMember(Value = @"Stacks")]
        Stacks = 128,

        [System.Runtime.Serialization.EnumMember(Value = @"StepNetwork")]
        StepNetwork = 129,

        [System.Runtime.Serialization.EnumMember(Value = @"ShibChain")]
        ShibChain = 130,

        [System.Runtime.Serialization.EnumMember(Value = @"XDCNetwork")]
        XDCNetwork = 131,

        [System.Runtime.Serialization.EnumMember(Value = @"Songbird")]
        Songbird = 132,

        [System.Runtime.Serialization.EnumMember(Value = @"Kadena")]
        Kadena = 133,

        [System.Runtime.Serialization.EnumMember(Value = @"RootstockRSK")]
        RootstockRSK = 134,

        [System.Runtime.Serialization.EnumMember(Value = @"XDAI")]
        XDAI = 135,

        [System.Runtime.Serialization.EnumMember(Value = @"FunctionX")]
        FunctionX = 136,

        [System.Runtime.Serialization.EnumMember(Value = @"RedlightChain")]
        RedlightChain = 137,

        [System.Runtime.Serialization.EnumMember(Value = @"ThunderCore")]
        ThunderCore = 138,

        [System.Runtime.Serialization.EnumMember(Value = @"ShidenNetwork")]
        ShidenNetwork = 139,

        [System.Runtime.Serialization.EnumMember(Value = @"Oasys")]
        Oasys = 140,

        [System.Runtime.Serialization.EnumMember(Value = @"Energi")]
        Energi = 141,

        [System.Runtime.Serialization.EnumMember(Value = @"Meter")]
        Meter = 142,

        [System.Runtime.Serialization.EnumMember(Value = @"SyscoinNEVM")]
        SyscoinNEVM = 143,

        [System.Runtime.Serialization.EnumMember(Value = @"Velas")]
        Velas = 144,

        [System.Runtime.Serialization.EnumMember(Value = @"OKExChain")]
        OKExChain = 145,

        [System.Runtime.Serialization.EnumMember(Value = @"ONUS")]
        ONUS = 146,

        [System.Runtime.Serialization.EnumMember(Value = @"Empire")]
        Empire = 147,

        [System.Runtime.Serialization.EnumMember(Value = @"Canto")]
        Canto = 148,

        [System.Runtime.Serialization.EnumMember(Value = @"Fuse")]
        Fuse = 149,

        [System.Runtime.Serialization.EnumMember(Value = @"Tombchain")]
        Tombchain = 150,

        [System.Runtime.Serialization.EnumMember(Value = @"Core")]
        Core = 151,

        [System.Runtime.Serialization.EnumMember(Value = @"Terra")]
        Terra = 152,

        [System.Runtime.Serialization.EnumMember(Value = @"Excoincial")]
        Excoincial = 153,

        [System.Runtime.Serialization.EnumMember(Value = @"TON")]
        TON = 154,

        [System.Runtime.Serialization.EnumMember(Value = @"IonChain")]
        IonChain = 155,

        [System.Runtime.Serialization.EnumMember(Value = @"Karura")]
        Karura = 156,

        [System.Runtime.Serialization.EnumMember(Value = @"Berith")]
        Berith = 157,

        [System.Runtime.Serialization.EnumMember(Value = @"NervosNetwork")]
        NervosNetwork = 158,

        [System.Runtime.Serialization.EnumMember(Value = @"DogeChain")]
        DogeChain = 159,

        [System.Runtime.Serialization.EnumMember(Value = @"MultiVac")]
        MultiVac = 160,

        [System.Runtime.Serialization.EnumMember(Value = @"Ubiq")]
        Ubiq = 161,

        [System.Runtime.Serialization.EnumMember(Value = @"Candle")]
        Candle = 162,

        [System.Runtime.Serialization.EnumMember(Value = @"EnergyWebChain")]
        EnergyWebChain = 163,

        [System.Runtime.Serialization.EnumMember(Value = @"EthereumFair")]
        EthereumFair = 164,

        [System.Runtime.Serialization.EnumMember(Value = @"Obyte")]
        Obyte = 165,

        [System.Runtime.Serialization.EnumMember(Value = @"EcoChain")]
        EcoChain = 166,

        [System.Runtime.Serialization.EnumMember(Value = @"Odin")]
        Odin = 167,

        [System.Runtime.Serialization.EnumMember(Value = @"WanChain")]
        WanChain = 168,

        [System.Runtime.Serialization.EnumMember(Value = @"Apollo")]
        Apollo = 169,

        [System.Runtime.Serialization.EnumMember(Value = @"Chia")]
        Chia = 170,

        [System.Runtime.Serialization.EnumMember(Value = @"Alvey")]
        Alvey = 171,

        [System.Runtime.Serialization.EnumMember(Value = @"PulseChain")]
        PulseChain = 172,

        [System.Runtime.Serialization.EnumMember(Value = @"RegenNetwork")]
        RegenNetwork = 173,

        [System.Runtime.Serialization.EnumMember(Value = @"LoopSmartChain")]
        LoopSmartChain = 174,

        [System.Runtime.Serialization.EnumMember(Value = @"BlockMeta")]
        BlockMeta = 175,

        [System.Runtime.Serialization.EnumMember(Value = @"Whitecoin")]
        Whitecoin = 176,

        [System.Runtime.Serialization.EnumMember(Value = @"Vexanium")]
        Vexanium = 177,

        [System.Runtime.Serialization.EnumMember(Value = @"Quras")]
        Quras = 178,

        [System.Runtime.Serialization.EnumMember(Value = @"Monero")]
        Monero = 179,

        [System.Runtime.Serialization.EnumMember(Value = @"InternetComputer")]
        InternetComputer = 180,

        [System.Runtime.Serialization.EnumMember(Value = @"Dexalot")]
        Dexalot = 181,

        [System.Runtime.Serialization.EnumMember(Value = @"Palm")]
        Palm = 182,

        [System.Runtime.Serialization.EnumMember(Value = @"Base")]
        Base = 183,

        [System.Runtime.Serialization.EnumMember(Value = @"Zora")]
        Zora = 184,

        [System.Runtime.Serialization.EnumMember(Value = @"MicroVisionChain")]
        MicroVisionChain = 185,

        [System.Runtime.Serialization.EnumMember(Value = @"Bittensor")]
        Bittensor = 186,

        [System.Runtime.Serialization.EnumMember(Value = @"OctaSpace")]
        OctaSpace = 187,

        [System.Runtime.Serialization.EnumMember(Value = @"VaraNetwork")]
        VaraNetwork = 188,

        [System.Runtime.Serialization.EnumMember(Value = @"Satox")]
        Satox = 189,

        [System.Runtime.Serialization.EnumMember(Value = @"Sei")]
        Sei = 190,

        [System.Runtime.Serialization.EnumMember(Value = @"SUI")]
        SUI = 191,

        [System.Runtime.Serialization.EnumMember(Value = @"Kaspa")]
        Kaspa = 192,

        [System.Runtime.Serialization.EnumMember(Value = @"Dovi")]
        Dovi = 193,

        [System.Runtime.Serialization.EnumMember(Value = @"Neoxa")]
        Neoxa = 194,

        [System.Runtime.Serialization.EnumMember(Value = @"Pyrin")]
        Pyrin = 195,

        [System.Runtime.Serialization.EnumMember(Value = @"CrescentNetwork")]
        CrescentNetwork = 196,

        [System.Runtime.Serialization.EnumMember(Value = @"XPRNetwork")]
        XPRNetwork = 197,

        [System.Runtime.Serialization.EnumMember(Value = @"Centrifuge")]
        Centrifuge = 198,

        [System.Runtime.Serialization.EnumMember(Value = @"LUKSO")]
        LUKSO = 199,

        [System.Runtime.Serialization.EnumMember(Value = @"KyveNetwork")]
        KyveNetwork = 200,

        [System.Runtime.Serialization.EnumMember(Value = @"Flux")]
        Flux = 201,

        [System.Runtime.Serialization.EnumMember(Value = @"Mainnetz")]
        Mainnetz = 202,

        [System.Runtime.Serialization.EnumMember(Value = @"UniqueNetwork")]
        UniqueNetwork = 203,

        [System.Runtime.Serialization.EnumMember(Value = @"ZephyrProtocol")]
        ZephyrProtocol = 204,

        [System.Runtime.Serialization.EnumMember(Value = @"Neurai")]
        Neurai = 205,

        [System.Runtime.Serialization.EnumMember(Value = @"ZksyncEra")]
        ZksyncEra = 206,

        [System.Runtime.Serialization.EnumMember(Value = @"PolygonZkEVM")]
        PolygonZkEVM = 207,

        [System.Runtime.Serialization.EnumMember(Value = @"Linea")]
        Linea = 208,

        [System.Runtime.Serialization.EnumMember(Value = @"Scroll")]
        Scroll = 209,

        [System.Runtime.Serialization.EnumMember(Value = @"Blast")]
        Blast = 210,

        [System.Runtime.Serialization.EnumMember(Value = @"Mode")]
        Mode = 211,

        [System.Runtime.Serialization.EnumMember(Value = @"Mantle")]
        Mantle = 212,

        [System.Runtime.Serialization.EnumMember(Value = @"Merlin")]
        Merlin = 213,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum LabelType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Other")]
        Other = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"CentralizedExchange")]
        CentralizedExchange = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"DAO")]
        DAO = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Fund")]
        Fund = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"LendingProtocol")]
        LendingProtocol = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"BridgingProtocol")]
        BridgingProtocol = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum StatusCode
    {

        [System.Runtime.Serialization.EnumMember(Value = @"OK")]
        OK = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Cancelled")]
        Cancelled = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Unknown")]
        Unknown = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"InvalidArgument")]
        InvalidArgument = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"DeadlineExceeded")]
        DeadlineExceeded = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"NotFound")]
        NotFound = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"AlreadyExists")]
        AlreadyExists = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"PermissionDenied")]
        PermissionDenied = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"ResourceExhausted")]
        ResourceExhausted = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"FailedPrecondition")]
        FailedPrecondition = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"Aborted")]
        Aborted = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"OutOfRange")]
        OutOfRange = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"Unimplemented")]
        Unimplemented = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"Internal")]
        Internal = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"Unavailable")]
        Unavailable = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"DataLoss")]
        DataLoss = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"Unauthenticated")]
        Unauthenticated = 16,
    }
}
