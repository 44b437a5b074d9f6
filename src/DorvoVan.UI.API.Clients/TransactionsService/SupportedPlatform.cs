namespace DorvoVan.UI.API.Clients.TransactionsService
{
	#pragma warning disable // Disable all warnings

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public enum SupportedPlatform
	{
		
		[System.Runtime.Serialization.EnumMember(Value = @"NONE")]
		NONE = 0,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BINANCE")]
		BINANCE = 1,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITFINEX")]
		BITFINEX = 2,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITTREX")]
		BITTREX = 3,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINBASE")]
		COINBASE = 4,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINBASE_PRO")]
		COINBASE_PRO = 5,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GEMINI")]
		GEMINI = 6,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KRAKEN")]
		KRAKEN = 7,
		
		[System.Runtime.Serialization.EnumMember(Value = @"POLONIEX")]
		POLONIEX = 8,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KUCOIN")]
		KUCOIN = 9,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EXODUS")]
		EXODUS = 10,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITSTAMP")]
		BITSTAMP = 11,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTOPIA")]
		CRYPTOPIA = 12,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ABRA")]
		ABRA = 13,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CHANGELLY")]
		CHANGELLY = 14,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GATEHUB")]
		GATEHUB = 15,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COSS")]
		COSS = 16,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GATE_IO")]
		GATE_IO = 17,
		
		[System.Runtime.Serialization.EnumMember(Value = @"IDEX")]
		IDEX = 18,
		
		[System.Runtime.Serialization.EnumMember(Value = @"UPHOLD")]
		UPHOLD = 19,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HUOBI_GLOBAL")]
		HUOBI_GLOBAL = 20,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HITBTC")]
		HITBTC = 21,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CEX_IO")]
		CEX_IO = 22,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HUOBI")]
		HUOBI = 23,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINJAR")]
		COINJAR = 24,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINSPOT")]
		COINSPOT = 25,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTC_MARKETS")]
		BTC_MARKETS = 26,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTO_BRIDGE")]
		CRYPTO_BRIDGE = 27,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CASH_APP")]
		CASH_APP = 28,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COIN_BENE")]
		COIN_BENE = 29,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINMATE")]
		COINMATE = 30,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EXMO")]
		EXMO = 31,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BINANCE_US")]
		BINANCE_US = 32,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LYKKE")]
		LYKKE = 33,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LIQUID")]
		LIQUID = 34,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ITBIT")]
		ITBIT = 35,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MERCATOX")]
		MERCATOX = 36,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TIDEX")]
		TIDEX = 37,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINEX")]
		COINEX = 38,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OKEX")]
		OKEX = 39,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITRUE")]
		BITRUE = 40,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTO_COM")]
		CRYPTO_COM = 41,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CIRCLE_INVEST")]
		CIRCLE_INVEST = 42,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TRADE_SATOSHI")]
		TRADE_SATOSHI = 43,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ERISX")]
		ERISX = 44,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VOYAGER")]
		VOYAGER = 45,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZERION")]
		ZERION = 46,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CELSIUS")]
		CELSIUS = 47,
		
		[System.Runtime.Serialization.EnumMember(Value = @"UNISWAP")]
		UNISWAP = 48,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOCKFI")]
		BLOCKFI = 49,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NEXO")]
		NEXO = 50,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SWAN_BITCOIN")]
		SWAN_BITCOIN = 51,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HOTBIT")]
		HOTBIT = 52,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FTX")]
		FTX = 53,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BYBIT")]
		BYBIT = 54,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COMPOUND")]
		COMPOUND = 55,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AAVE")]
		AAVE = 56,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOCKCHAIN_COM")]
		BLOCKCHAIN_COM = 57,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PAXFUL")]
		PAXFUL = 58,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SHAPESHIFT")]
		SHAPESHIFT = 59,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SWYFTX")]
		SWYFTX = 60,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NICEHASH")]
		NICEHASH = 61,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BILAXY")]
		BILAXY = 62,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PHEMEX")]
		PHEMEX = 63,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIBOX")]
		BIBOX = 64,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GRAVIEX")]
		GRAVIEX = 65,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITMART")]
		BITMART = 66,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LUXOR")]
		LUXOR = 67,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FTX_US")]
		FTX_US = 68,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ANCHORUSD")]
		ANCHORUSD = 69,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINJAR_EXCHANGE")]
		COINJAR_EXCHANGE = 70,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ETORO")]
		ETORO = 71,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCOIN_CASH")]
		BITCOIN_CASH = 72,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCOIN_SV")]
		BITCOIN_SV = 73,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ETHEREUM")]
		ETHEREUM = 74,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LITECOIN")]
		LITECOIN = 75,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCOIN")]
		BITCOIN = 76,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BINANCE_SMART_CHAIN")]
		BINANCE_SMART_CHAIN = 77,
		
		[System.Runtime.Serialization.EnumMember(Value = @"POLYGON")]
		POLYGON = 78,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SOLANA")]
		SOLANA = 79,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CARDANO")]
		CARDANO = 80,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HELIUM")]
		HELIUM = 81,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FANTOM")]
		FANTOM = 82,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AVALANCHE_C_CHAIN")]
		AVALANCHE_C_CHAIN = 83,
		
		[System.Runtime.Serialization.EnumMember(Value = @"RONIN")]
		RONIN = 84,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITHESAP")]
		BITHESAP = 85,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AAX")]
		AAX = 86,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ABCC")]
		ABCC = 87,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ACDX")]
		ACDX = 88,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ACE")]
		ACE = 89,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AEX")]
		AEX = 90,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AIDOSMARKET")]
		AIDOSMARKET = 91,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ALLBIT")]
		ALLBIT = 92,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ALLCOIN")]
		ALLCOIN = 93,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ALTCOIN_TRADER")]
		ALTCOIN_TRADER = 94,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ALTERDICE")]
		ALTERDICE = 95,
		
		[System.Runtime.Serialization.EnumMember(Value = @"APOLLOX")]
		APOLLOX = 96,
		
		[System.Runtime.Serialization.EnumMember(Value = @"APROBIT")]
		APROBIT = 97,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ARTIS_TURBA")]
		ARTIS_TURBA = 98,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ARYANA")]
		ARYANA = 99,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ASCENDEX")]
		ASCENDEX = 100,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ATAIX")]
		ATAIX = 101,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AZBIT")]
		AZBIT = 102,
		
		[System.Runtime.Serialization.EnumMember(Value = @"B2BX")]
		B2BX = 103,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BAKKT")]
		BAKKT = 104,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BASEFEX")]
		BASEFEX = 105,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BANKCEX")]
		BANKCEX = 106,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BEAXY")]
		BEAXY = 107,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITAY")]
		BITAY = 108,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BICONOMY_EXCHANGE")]
		BICONOMY_EXCHANGE = 109,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIDESK")]
		BIDESK = 110,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIGONE")]
		BIGONE = 111,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BINGX")]
		BINGX = 112,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIONE")]
		BIONE = 113,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIT_COM")]
		BIT_COM = 114,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIT2ME")]
		BIT2ME = 115,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIT4YOU")]
		BIT4YOU = 116,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BHEX")]
		BHEX = 117,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITAZZA")]
		BITAZZA = 118,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITBANK")]
		BITBANK = 119,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITBNS")]
		BITBNS = 120,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITBUY")]
		BITBUY = 121,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCI")]
		BITCI = 122,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EGERA")]
		EGERA = 123,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCOINTRADE")]
		BITCOINTRADE = 124,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCOIVA")]
		BITCOIVA = 125,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCOKE")]
		BITCOKE = 126,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITEX_LA")]
		BITEX_LA = 127,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITEXBOOK")]
		BITEXBOOK = 128,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITEXEN")]
		BITEXEN = 129,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITEXLIVE")]
		BITEXLIVE = 130,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITFLYER")]
		BITFLYER = 131,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITFOREX")]
		BITFOREX = 132,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITFRONT")]
		BITFRONT = 133,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITGET")]
		BITGET = 134,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITGLOBAL")]
		BITGLOBAL = 135,
		
		[System.Runtime.Serialization.EnumMember(Value = @"_50X")]
		_50X = 136,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITHUMB")]
		BITHUMB = 137,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITHUMB_SINGAPORE")]
		BITHUMB_SINGAPORE = 138,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITKUB")]
		BITKUB = 139,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITMARKET")]
		BITMARKET = 140,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITONIC")]
		BITONIC = 141,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITOPRO")]
		BITOPRO = 142,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITPANDA")]
		BITPANDA = 143,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITPANDA_PRO")]
		BITPANDA_PRO = 144,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITPAY")]
		BITPAY = 145,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITRIBE")]
		BITRIBE = 146,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITSANE")]
		BITSANE = 147,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITSO")]
		BITSO = 148,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITSTEN")]
		BITSTEN = 149,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITSTORAGE")]
		BITSTORAGE = 150,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITTURK")]
		BITTURK = 151,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITTYLICIOUS")]
		BITTYLICIOUS = 152,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITUBU")]
		BITUBU = 153,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITVAST")]
		BITVAST = 154,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITVAVO")]
		BITVAVO = 155,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITWELL")]
		BITWELL = 156,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BKEX")]
		BKEX = 157,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLEUTRADE")]
		BLEUTRADE = 158,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOCK_TRADE_EXCHANGE")]
		BLOCK_TRADE_EXCHANGE = 159,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOCKTRADE")]
		BLOCKTRADE = 160,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BQT")]
		BQT = 161,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTC_TRADE_UA")]
		BTC_TRADE_UA = 162,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTC_ALPHA")]
		BTC_ALPHA = 163,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTC_")]
		BTC_ = 164,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTCBOX")]
		BTCBOX = 165,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTCEX")]
		BTCEX = 166,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTCTURK_PRO")]
		BTCTURK_PRO = 167,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTSE")]
		BTSE = 168,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BUDA")]
		BUDA = 169,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BVNEX")]
		BVNEX = 170,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BW_COM")]
		BW_COM = 171,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BX_THAILAND")]
		BX_THAILAND = 172,
		
		[System.Runtime.Serialization.EnumMember(Value = @"C_PATEX")]
		C_PATEX = 173,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CASHIEREST")]
		CASHIEREST = 174,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CAT_EX")]
		CAT_EX = 175,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CBX")]
		CBX = 176,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CHANGELLY_PRO")]
		CHANGELLY_PRO = 177,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CITEX")]
		CITEX = 178,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COBINHOOD")]
		COBINHOOD = 179,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINBERRY")]
		COINBERRY = 180,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINBIT")]
		COINBIT = 181,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINCASSO")]
		COINCASSO = 182,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINCHECK")]
		COINCHECK = 183,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINCORNER")]
		COINCORNER = 184,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINDCX")]
		COINDCX = 185,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINDEAL")]
		COINDEAL = 186,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINEAL")]
		COINEAL = 187,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINEXCHANGE")]
		COINEXCHANGE = 188,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINFALCON")]
		COINFALCON = 189,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINFIELD")]
		COINFIELD = 190,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINFLEX")]
		COINFLEX = 191,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINGI")]
		COINGI = 192,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINHUB")]
		COINHUB = 193,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINLIST_PRO")]
		COINLIST_PRO = 194,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINMETRO")]
		COINMETRO = 195,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINONE")]
		COINONE = 196,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINSBIT")]
		COINSBIT = 197,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINSPACE_IO")]
		COINSPACE_IO = 198,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINSQUARE")]
		COINSQUARE = 199,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINTIGER")]
		COINTIGER = 200,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINUT")]
		COINUT = 201,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINW")]
		COINW = 202,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINZO")]
		COINZO = 203,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINZOOM")]
		COINZOOM = 204,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CREX24")]
		CREX24 = 205,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CROSS_EXCHANGE")]
		CROSS_EXCHANGE = 206,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CROSSTOWER")]
		CROSSTOWER = 207,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRXZONE")]
		CRXZONE = 208,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTAGON")]
		CRYPTAGON = 209,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTOLOGY")]
		CRYPTOLOGY = 210,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTOMARKET")]
		CRYPTOMARKET = 211,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTOMKT")]
		CRYPTOMKT = 212,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CURRENCY_COM")]
		CURRENCY_COM = 213,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DCOIN")]
		DCOIN = 214,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DECOIN")]
		DECOIN = 215,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DEEPCOIN")]
		DEEPCOIN = 216,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DIGIFINEX")]
		DIGIFINEX = 217,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DIGITALEXCHANGE_ID")]
		DIGITALEXCHANGE_ID = 218,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DRAGONEX")]
		DRAGONEX = 219,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ECXX")]
		ECXX = 220,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EMIREX")]
		EMIREX = 221,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EQONEX")]
		EQONEX = 222,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ETOROX")]
		ETOROX = 223,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EXMARKETS")]
		EXMARKETS = 224,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EXNOMY")]
		EXNOMY = 225,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EXRATES")]
		EXRATES = 226,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EXX")]
		EXX = 227,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FATBTC")]
		FATBTC = 228,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FELIXO")]
		FELIXO = 229,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FINEXBOX")]
		FINEXBOX = 230,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FLEXA")]
		FLEXA = 231,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FLYBIT")]
		FLYBIT = 232,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FMFW_IO")]
		FMFW_IO = 233,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FOBLGATE")]
		FOBLGATE = 234,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FOLGORY")]
		FOLGORY = 235,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FREIEXCHANGE")]
		FREIEXCHANGE = 236,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GATECOIN")]
		GATECOIN = 237,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GDAC")]
		GDAC = 238,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GIOTTUS")]
		GIOTTUS = 239,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GLOBITEX")]
		GLOBITEX = 240,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GOKUMARKET")]
		GOKUMARKET = 241,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GOPAX")]
		GOPAX = 242,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HANBITCO")]
		HANBITCO = 243,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HOO")]
		HOO = 244,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HOTCOIN_GLOBAL")]
		HOTCOIN_GLOBAL = 245,
		
		[System.Runtime.Serialization.EnumMember(Value = @"IDCM")]
		IDCM = 246,
		
		[System.Runtime.Serialization.EnumMember(Value = @"INDEPENDENT_RESERVE")]
		INDEPENDENT_RESERVE = 247,
		
		[System.Runtime.Serialization.EnumMember(Value = @"INDODAX")]
		INDODAX = 248,
		
		[System.Runtime.Serialization.EnumMember(Value = @"INDOEX")]
		INDOEX = 249,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ISX")]
		ISX = 250,
		
		[System.Runtime.Serialization.EnumMember(Value = @"JUBI")]
		JUBI = 251,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KICKEX")]
		KICKEX = 252,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KOINBAZAR")]
		KOINBAZAR = 253,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KOINIM")]
		KOINIM = 254,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KORBIT")]
		KORBIT = 255,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KUNA")]
		KUNA = 256,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LATOKEN")]
		LATOKEN = 257,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LBANK")]
		LBANK = 258,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LCX_EXCHANGE")]
		LCX_EXCHANGE = 259,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LIQUI")]
		LIQUI = 260,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LITEBIT_EU")]
		LITEBIT_EU = 261,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LIVECOIN")]
		LIVECOIN = 262,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LOCAL_BITCOINS")]
		LOCAL_BITCOINS = 263,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LOCALTRADE")]
		LOCALTRADE = 264,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LOEX")]
		LOEX = 265,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LOLLI")]
		LOLLI = 266,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LUNO")]
		LUNO = 267,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MANDALA_EXCHANGE")]
		MANDALA_EXCHANGE = 268,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MAX_EXCHANGE")]
		MAX_EXCHANGE = 269,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MERCADO_BITCOIN")]
		MERCADO_BITCOIN = 270,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MEXC")]
		MEXC = 271,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MEXO_EXCHANGE")]
		MEXO_EXCHANGE = 272,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NAMEBASE")]
		NAMEBASE = 273,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NARKASA")]
		NARKASA = 274,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NDAX")]
		NDAX = 275,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NOMINEX")]
		NOMINEX = 276,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NOVADAX")]
		NOVADAX = 277,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OCEANEX")]
		OCEANEX = 278,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OKCOIN")]
		OKCOIN = 279,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OKCOIN_JAPAN")]
		OKCOIN_JAPAN = 280,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OKX")]
		OKX = 281,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OMGFIN")]
		OMGFIN = 282,
		
		[System.Runtime.Serialization.EnumMember(Value = @"P2PB2B")]
		P2PB2B = 283,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PARIBU")]
		PARIBU = 284,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PARITEX")]
		PARITEX = 285,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PAYBITO")]
		PAYBITO = 286,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PAYMIUM")]
		PAYMIUM = 287,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PIONEX")]
		PIONEX = 288,
		
		[System.Runtime.Serialization.EnumMember(Value = @"POLYX")]
		POLYX = 289,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PRIZMBIT")]
		PRIZMBIT = 290,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PROBIT")]
		PROBIT = 291,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PROBIT_GLOBAL")]
		PROBIT_GLOBAL = 292,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PROBIT_KOREA")]
		PROBIT_KOREA = 293,
		
		[System.Runtime.Serialization.EnumMember(Value = @"QTRADE")]
		QTRADE = 294,
		
		[System.Runtime.Serialization.EnumMember(Value = @"QUIDAX")]
		QUIDAX = 295,
		
		[System.Runtime.Serialization.EnumMember(Value = @"REKENINGKU")]
		REKENINGKU = 296,
		
		[System.Runtime.Serialization.EnumMember(Value = @"RESFINEX")]
		RESFINEX = 297,
		
		[System.Runtime.Serialization.EnumMember(Value = @"RIPIO")]
		RIPIO = 298,
		
		[System.Runtime.Serialization.EnumMember(Value = @"RIPPLEFOX")]
		RIPPLEFOX = 299,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ROBINHOOD")]
		ROBINHOOD = 300,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SAFETRADE")]
		SAFETRADE = 301,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SATANG_PRO")]
		SATANG_PRO = 302,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SECONDBTC")]
		SECONDBTC = 303,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SERENITY")]
		SERENITY = 304,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SHAKEPAY")]
		SHAKEPAY = 305,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SINEGY_MARKETPLACE")]
		SINEGY_MARKETPLACE = 306,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SOUTHXCHANGE")]
		SOUTHXCHANGE = 307,
		
		[System.Runtime.Serialization.EnumMember(Value = @"STAKECUBE")]
		STAKECUBE = 308,
		
		[System.Runtime.Serialization.EnumMember(Value = @"STEX")]
		STEX = 309,
		
		[System.Runtime.Serialization.EnumMember(Value = @"STORMGAIN")]
		STORMGAIN = 310,
		
		[System.Runtime.Serialization.EnumMember(Value = @"THE_ROCK_TRADING")]
		THE_ROCK_TRADING = 311,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TIDEBIT")]
		TIDEBIT = 312,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TIMEX")]
		TIMEX = 313,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOKENCAN")]
		TOKENCAN = 314,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOKENIZE_XCHANGE")]
		TOKENIZE_XCHANGE = 315,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOKENOMY")]
		TOKENOMY = 316,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOKOCRYPTO")]
		TOKOCRYPTO = 317,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOKOK")]
		TOKOK = 318,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOPBTC")]
		TOPBTC = 319,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TRADEOGRE")]
		TRADEOGRE = 320,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TRIV_PRO")]
		TRIV_PRO = 321,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TXBIT")]
		TXBIT = 322,
		
		[System.Runtime.Serialization.EnumMember(Value = @"UNOCOIN")]
		UNOCOIN = 323,
		
		[System.Runtime.Serialization.EnumMember(Value = @"UPBIT")]
		UPBIT = 324,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VALR")]
		VALR = 325,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VALUEX")]
		VALUEX = 326,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VAULD")]
		VAULD = 327,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VCC_EXCHANGE")]
		VCC_EXCHANGE = 328,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VELIC")]
		VELIC = 329,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VENLY_MARKET")]
		VENLY_MARKET = 330,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VINDAX")]
		VINDAX = 331,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VINEX")]
		VINEX = 332,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VIRTUSE_EXCHANGE")]
		VIRTUSE_EXCHANGE = 333,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WAZIRX")]
		WAZIRX = 334,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WBF_EXCHANGE")]
		WBF_EXCHANGE = 335,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WEBULL")]
		WEBULL = 336,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WHITEBIT")]
		WHITEBIT = 337,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WOO_NETWORK")]
		WOO_NETWORK = 338,
		
		[System.Runtime.Serialization.EnumMember(Value = @"XCALIBRA")]
		XCALIBRA = 339,
		
		[System.Runtime.Serialization.EnumMember(Value = @"XT_COM")]
		XT_COM = 340,
		
		[System.Runtime.Serialization.EnumMember(Value = @"YOBIT")]
		YOBIT = 341,
		
		[System.Runtime.Serialization.EnumMember(Value = @"YUNEX")]
		YUNEX = 342,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZAIF")]
		ZAIF = 343,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZB_COM")]
		ZB_COM = 344,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZBG")]
		ZBG = 345,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZEBPAY")]
		ZEBPAY = 346,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZG_COM")]
		ZG_COM = 347,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZIPMEX")]
		ZIPMEX = 348,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZONDA")]
		ZONDA = 349,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PAYPAL")]
		PAYPAL = 350,
		
		[System.Runtime.Serialization.EnumMember(Value = @"REVOLUT")]
		REVOLUT = 351,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SOFI")]
		SOFI = 352,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PUBLIC_COM")]
		PUBLIC_COM = 353,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VENMO")]
		VENMO = 354,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINTREE")]
		COINTREE = 355,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DIGITAL_SURGE")]
		DIGITAL_SURGE = 356,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CAPITAL_COM")]
		CAPITAL_COM = 357,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NEWTON")]
		NEWTON = 358,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COIN_SMART")]
		COIN_SMART = 359,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MYBTC_CA")]
		MYBTC_CA = 360,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VIRGO_CX")]
		VIRGO_CX = 361,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WEALTHSIMPLE")]
		WEALTHSIMPLE = 362,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NETCOINS")]
		NETCOINS = 363,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MOGO")]
		MOGO = 364,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KRIPTOMAT")]
		KRIPTOMAT = 365,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TRADESTATION")]
		TRADESTATION = 366,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COSMOSTATION_WALLET")]
		COSMOSTATION_WALLET = 367,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINBASE_WALLET")]
		COINBASE_WALLET = 368,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ELECTRUM_WALLET")]
		ELECTRUM_WALLET = 369,
		
		[System.Runtime.Serialization.EnumMember(Value = @"JAXX_WALLET")]
		JAXX_WALLET = 370,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KEEPKEY_WALLET")]
		KEEPKEY_WALLET = 371,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LEDGER_WALLET")]
		LEDGER_WALLET = 372,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MYETHERWALLET")]
		MYETHERWALLET = 373,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SAMOURAI_WALLET")]
		SAMOURAI_WALLET = 374,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TREZOR_WALLET")]
		TREZOR_WALLET = 375,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TRUST_WALLET")]
		TRUST_WALLET = 376,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WIREX_WALLET")]
		WIREX_WALLET = 377,
		
		[System.Runtime.Serialization.EnumMember(Value = @"YOROI")]
		YOROI = 378,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ADALITE")]
		ADALITE = 379,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AIRGAP_WALLET")]
		AIRGAP_WALLET = 380,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AMON_WALLET")]
		AMON_WALLET = 381,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ARGENT_WALLET")]
		ARGENT_WALLET = 382,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ATOMIC_WALLET")]
		ATOMIC_WALLET = 383,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITFROST_WALLET")]
		BITFROST_WALLET = 384,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COIN98_WALLET")]
		COIN98_WALLET = 385,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ETERNL_WALLET")]
		ETERNL_WALLET = 386,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CASA_WALLET")]
		CASA_WALLET = 387,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COIN_WALLET")]
		COIN_WALLET = 388,
		
		[System.Runtime.Serialization.EnumMember(Value = @"METAMASK_WALLET")]
		METAMASK_WALLET = 389,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINOMI_WALLET")]
		COINOMI_WALLET = 390,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COOLWALLET")]
		COOLWALLET = 391,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTERIUM_WALLET")]
		CRYPTERIUM_WALLET = 392,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTONATOR_WALLET")]
		CRYPTONATOR_WALLET = 393,
		
		[System.Runtime.Serialization.EnumMember(Value = @"D_CENT_WALLET")]
		D_CENT_WALLET = 394,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DAEDALUS_WALLET")]
		DAEDALUS_WALLET = 395,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DIVI_WALLET")]
		DIVI_WALLET = 396,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EDGE_WALLET")]
		EDGE_WALLET = 397,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EIDOO_WALLET")]
		EIDOO_WALLET = 398,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ENJIN_WALLET")]
		ENJIN_WALLET = 399,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FEARLESS_WALLET")]
		FEARLESS_WALLET = 400,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FIREFLY_WALLET")]
		FIREFLY_WALLET = 401,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FREEWALLET")]
		FREEWALLET = 402,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GUARDA_WALLET")]
		GUARDA_WALLET = 403,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HASHPACK_WALLET")]
		HASHPACK_WALLET = 404,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KEPLR_WALLET")]
		KEPLR_WALLET = 405,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LUMI_WALLET")]
		LUMI_WALLET = 406,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MATH_WALLET")]
		MATH_WALLET = 407,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MIDAS_WALLET")]
		MIDAS_WALLET = 408,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MOONLET_WALLET")]
		MOONLET_WALLET = 409,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MYCELIUM_WALLET")]
		MYCELIUM_WALLET = 410,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NAMI_WALLET")]
		NAMI_WALLET = 411,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NEON_WALLET")]
		NEON_WALLET = 412,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PHANTOM_WALLET")]
		PHANTOM_WALLET = 413,
		
		[System.Runtime.Serialization.EnumMember(Value = @"POLKAWALLET")]
		POLKAWALLET = 414,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SAFEPAL_WALLET")]
		SAFEPAL_WALLET = 415,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SIMPLEHOLD_WALLET")]
		SIMPLEHOLD_WALLET = 416,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SOLFLARE_WALLET")]
		SOLFLARE_WALLET = 417,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TERRA_STATION")]
		TERRA_STATION = 418,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOKEN_POCKET_WALLET")]
		TOKEN_POCKET_WALLET = 419,
		
		[System.Runtime.Serialization.EnumMember(Value = @"USDX_WALLET")]
		USDX_WALLET = 420,
		
		[System.Runtime.Serialization.EnumMember(Value = @"X_WALLET")]
		X_WALLET = 421,
		
		[System.Runtime.Serialization.EnumMember(Value = @"XUMM_WALLET")]
		XUMM_WALLET = 422,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZELCORE_WALLET")]
		ZELCORE_WALLET = 423,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZENAPAY_WALLET")]
		ZENAPAY_WALLET = 424,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZENGO_WALLET")]
		ZENGO_WALLET = 425,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZILPAY_WALLET")]
		ZILPAY_WALLET = 426,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZILLET_WALLET")]
		ZILLET_WALLET = 427,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIFROST_WALLET")]
		BIFROST_WALLET = 428,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTO_COM_WALLET")]
		CRYPTO_COM_WALLET = 429,
		
		[System.Runtime.Serialization.EnumMember(Value = @"STRIKE")]
		STRIKE = 430,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ARBITRUM")]
		ARBITRUM = 431,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ARBITRUM_NOVA")]
		ARBITRUM_NOVA = 432,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OPTIMISM")]
		OPTIMISM = 433,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HARMONY")]
		HARMONY = 434,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CELO")]
		CELO = 435,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GNOSIS")]
		GNOSIS = 436,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ALGORAND")]
		ALGORAND = 437,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITYARD")]
		BITYARD = 438,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EASY_CRYPTO")]
		EASY_CRYPTO = 439,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KLEVER")]
		KLEVER = 440,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITCOIN_COM")]
		BITCOIN_COM = 441,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CHANGER")]
		CHANGER = 442,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINSWITCH")]
		COINSWITCH = 443,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HARU_INVEST")]
		HARU_INVEST = 444,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITMEX")]
		BITMEX = 445,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DERIBIT")]
		DERIBIT = 446,
		
		[System.Runtime.Serialization.EnumMember(Value = @"XRP")]
		XRP = 447,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NEO")]
		NEO = 448,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DASH")]
		DASH = 449,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ETHEREUM_CLASSIC")]
		ETHEREUM_CLASSIC = 450,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VECHAIN")]
		VECHAIN = 451,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TRON")]
		TRON = 452,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EOS")]
		EOS = 453,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BNB_BEACON_CHAIN")]
		BNB_BEACON_CHAIN = 454,
		
		[System.Runtime.Serialization.EnumMember(Value = @"WAVES")]
		WAVES = 455,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TEZOS")]
		TEZOS = 456,
		
		[System.Runtime.Serialization.EnumMember(Value = @"STELLAR")]
		STELLAR = 457,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DIGI_BYTE")]
		DIGI_BYTE = 458,
		
		[System.Runtime.Serialization.EnumMember(Value = @"IOTA")]
		IOTA = 459,
		
		[System.Runtime.Serialization.EnumMember(Value = @"POLKADOT")]
		POLKADOT = 460,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COSMOS")]
		COSMOS = 461,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ONTOLOGY")]
		ONTOLOGY = 462,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NANO")]
		NANO = 463,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZILLIQA")]
		ZILLIQA = 464,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZCASH")]
		ZCASH = 465,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BAND_CHAIN")]
		BAND_CHAIN = 466,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DOGE")]
		DOGE = 467,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MULTIVERS_X")]
		MULTIVERS_X = 468,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KUSAMA")]
		KUSAMA = 469,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HECO")]
		HECO = 470,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MOONRIVER")]
		MOONRIVER = 471,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TERRA")]
		TERRA = 472,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRONOS")]
		CRONOS = 473,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BOBA")]
		BOBA = 474,
		
		[System.Runtime.Serialization.EnumMember(Value = @"METIS")]
		METIS = 475,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KLAYTN")]
		KLAYTN = 476,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AURORA")]
		AURORA = 477,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EVMOS")]
		EVMOS = 478,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OKX_WALLET")]
		OKX_WALLET = 479,
		
		[System.Runtime.Serialization.EnumMember(Value = @"APTOS")]
		APTOS = 480,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITGERT")]
		BITGERT = 481,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MOONPAY")]
		MOONPAY = 482,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VERA_WALLET")]
		VERA_WALLET = 483,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LOBSTR")]
		LOBSTR = 484,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PERA_WALLET")]
		PERA_WALLET = 485,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SOLOGENIC_WALLET")]
		SOLOGENIC_WALLET = 486,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MOONBEAM")]
		MOONBEAM = 487,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SONGBIRD")]
		SONGBIRD = 488,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FLARE_NETWORK")]
		FLARE_NETWORK = 489,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITTORRENT_CHAIN")]
		BITTORRENT_CHAIN = 490,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ASTAR")]
		ASTAR = 491,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DEXALOT_SUBNET")]
		DEXALOT_SUBNET = 492,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KUCOIN_COMMUNITY_CHAIN")]
		KUCOIN_COMMUNITY_CHAIN = 493,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FINDORA")]
		FINDORA = 494,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MILKOMEDA_C1")]
		MILKOMEDA_C1 = 495,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OASIS")]
		OASIS = 496,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ROOTSTOCK")]
		ROOTSTOCK = 497,
		
		[System.Runtime.Serialization.EnumMember(Value = @"PALM")]
		PALM = 498,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BASE")]
		BASE = 499,
		
		[System.Runtime.Serialization.EnumMember(Value = @"STACKS")]
		STACKS = 500,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TANGEM_WALLET")]
		TANGEM_WALLET = 501,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOCKONOMICS")]
		BLOCKONOMICS = 502,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SWISSBORG")]
		SWISSBORG = 503,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LACE_WALLET")]
		LACE_WALLET = 504,
		
		[System.Runtime.Serialization.EnumMember(Value = @"RAINBOW_WALLET")]
		RAINBOW_WALLET = 505,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NGRAVE_WALLET")]
		NGRAVE_WALLET = 506,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KEYSTONE_WALLET")]
		KEYSTONE_WALLET = 507,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ELLIPAL_WALLET")]
		ELLIPAL_WALLET = 508,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BC_VAULT_WALLET")]
		BC_VAULT_WALLET = 509,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SLOPE_WALLET")]
		SLOPE_WALLET = 510,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COBO_WALLET")]
		COBO_WALLET = 511,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ARCULUS_WALLET")]
		ARCULUS_WALLET = 512,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VITE_WALLET")]
		VITE_WALLET = 513,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LEATHER_WALLET")]
		LEATHER_WALLET = 514,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ETORO_WALLET")]
		ETORO_WALLET = 515,
		
		[System.Runtime.Serialization.EnumMember(Value = @"QTUM")]
		QTUM = 516,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOCKCHAIN_COM_WALLET")]
		BLOCKCHAIN_COM_WALLET = 517,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NEM")]
		NEM = 518,
		
		[System.Runtime.Serialization.EnumMember(Value = @"QUADRIGA_CX")]
		QUADRIGA_CX = 519,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TERRA_CLASSIC")]
		TERRA_CLASSIC = 520,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BRAVE_WALLET")]
		BRAVE_WALLET = 521,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MY_CRYPTO_WALLET")]
		MY_CRYPTO_WALLET = 522,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GAMESTOP_WALLET")]
		GAMESTOP_WALLET = 523,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ROBINHOOD_WALLET")]
		ROBINHOOD_WALLET = 524,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINBASE_PRIME")]
		COINBASE_PRIME = 525,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITRABBIT")]
		BITRABBIT = 526,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CANADA_BITCOINS")]
		CANADA_BITCOINS = 527,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EVERCOIN")]
		EVERCOIN = 528,
		
		[System.Runtime.Serialization.EnumMember(Value = @"XCOINS")]
		XCOINS = 529,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DDEX")]
		DDEX = 530,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KRYPTONO")]
		KRYPTONO = 531,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CHANGE_ANGEL")]
		CHANGE_ANGEL = 532,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ETHERMINE")]
		ETHERMINE = 533,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DELTA_APP")]
		DELTA_APP = 534,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOCKFOLIO")]
		BLOCKFOLIO = 535,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SHORTEX")]
		SHORTEX = 536,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTCPOP")]
		BTCPOP = 537,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DSX")]
		DSX = 538,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BBX")]
		BBX = 539,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DASSET")]
		DASSET = 540,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITY")]
		BITY = 541,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINSEED")]
		COINSEED = 542,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DEX_TRADE")]
		DEX_TRADE = 543,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CHAINEX")]
		CHAINEX = 544,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ANYCOIN_DIRECT")]
		ANYCOIN_DIRECT = 545,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITSONIC")]
		BITSONIC = 546,
		
		[System.Runtime.Serialization.EnumMember(Value = @"C2CX")]
		C2CX = 547,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITIBU")]
		BITIBU = 548,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINFLOOR")]
		COINFLOOR = 549,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FCOIN")]
		FCOIN = 550,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CRYPTALDASH_WALLET")]
		CRYPTALDASH_WALLET = 551,
		
		[System.Runtime.Serialization.EnumMember(Value = @"VEBITCOIN")]
		VEBITCOIN = 552,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SISTEMKOIN")]
		SISTEMKOIN = 553,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GBX")]
		GBX = 554,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TAGZ")]
		TAGZ = 555,
		
		[System.Runtime.Serialization.EnumMember(Value = @"METAL_PAY")]
		METAL_PAY = 556,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZORA")]
		ZORA = 557,
		
		[System.Runtime.Serialization.EnumMember(Value = @"NEAR")]
		NEAR = 558,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SEI")]
		SEI = 559,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SUI")]
		SUI = 560,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINHAKO")]
		COINHAKO = 561,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITOASIS")]
		BITOASIS = 562,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINMAMA")]
		COINMAMA = 563,
		
		[System.Runtime.Serialization.EnumMember(Value = @"XAPO")]
		XAPO = 564,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CANTO")]
		CANTO = 565,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZKSYNC")]
		ZKSYNC = 566,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COPAY_WALLET")]
		COPAY_WALLET = 567,
		
		[System.Runtime.Serialization.EnumMember(Value = @"DHARMA_WALLET")]
		DHARMA_WALLET = 568,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KAVA")]
		KAVA = 569,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FASTEX")]
		FASTEX = 570,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINSTORE")]
		COINSTORE = 571,
		
		[System.Runtime.Serialization.EnumMember(Value = @"POINT_PAY")]
		POINT_PAY = 572,
		
		[System.Runtime.Serialization.EnumMember(Value = @"XEGGE_X")]
		XEGGE_X = 573,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BTC_TURK")]
		BTC_TURK = 574,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COINS_PH")]
		COINS_PH = 575,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TOOBIT")]
		TOOBIT = 576,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITUNIX")]
		BITUNIX = 577,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BULLISH")]
		BULLISH = 578,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KANGA")]
		KANGA = 579,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BITLO")]
		BITLO = 580,
		
		[System.Runtime.Serialization.EnumMember(Value = @"P2B")]
		P2B = 581,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ORANGE_X")]
		ORANGE_X = 582,
		
		[System.Runtime.Serialization.EnumMember(Value = @"COIN_TR")]
		COIN_TR = 583,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TAPBIT")]
		TAPBIT = 584,
		
		[System.Runtime.Serialization.EnumMember(Value = @"Q_MALL")]
		Q_MALL = 585,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BIT_DELTA")]
		BIT_DELTA = 586,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GMO_JAPAN")]
		GMO_JAPAN = 587,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CATEX")]
		CATEX = 588,
		
		[System.Runtime.Serialization.EnumMember(Value = @"THETA_WALLET")]
		THETA_WALLET = 589,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LEAP_WALLET")]
		LEAP_WALLET = 590,
		
		[System.Runtime.Serialization.EnumMember(Value = @"RIVER")]
		RIVER = 591,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HEDERA_HASHGRAPH")]
		HEDERA_HASHGRAPH = 592,
		
		[System.Runtime.Serialization.EnumMember(Value = @"ZKSYNC_ERA")]
		ZKSYNC_ERA = 593,
		
		[System.Runtime.Serialization.EnumMember(Value = @"POLYGON_ZKEVM")]
		POLYGON_ZKEVM = 594,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LINEA")]
		LINEA = 595,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SCROLL")]
		SCROLL = 596,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLAST")]
		BLAST = 597,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MODE")]
		MODE = 598,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MANTLE")]
		MANTLE = 599,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OSMOSIS")]
		OSMOSIS = 600,
		
		[System.Runtime.Serialization.EnumMember(Value = @"AKASH_NETWORK")]
		AKASH_NETWORK = 601,
		
		[System.Runtime.Serialization.EnumMember(Value = @"INJECTIVE")]
		INJECTIVE = 602,
		
		[System.Runtime.Serialization.EnumMember(Value = @"CELESTIA")]
		CELESTIA = 603,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MERLIN")]
		MERLIN = 604,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TELOS")]
		TELOS = 605,
		
		[System.Runtime.Serialization.EnumMember(Value = @"LISK")]
		LISK = 606,
		
		[System.Runtime.Serialization.EnumMember(Value = @"FRAXTAL")]
		FRAXTAL = 607,
		
		[System.Runtime.Serialization.EnumMember(Value = @"TON")]
		TON = 608,
		
		[System.Runtime.Serialization.EnumMember(Value = @"HYPERLIQUID")]
		HYPERLIQUID = 609,
		
		[System.Runtime.Serialization.EnumMember(Value = @"OP_BNB")]
		OP_BNB = 610,
		
		[System.Runtime.Serialization.EnumMember(Value = @"MAYA_CHAIN")]
		MAYA_CHAIN = 611,
		
		[System.Runtime.Serialization.EnumMember(Value = @"KASPA")]
		KASPA = 612,
		
		[System.Runtime.Serialization.EnumMember(Value = @"REDSTONE")]
		REDSTONE = 613,
		
		[System.Runtime.Serialization.EnumMember(Value = @"SIMPLESWAP")]
		SIMPLESWAP = 614,
		
		[System.Runtime.Serialization.EnumMember(Value = @"BLOFIN")]
		BLOFIN = 615,
		
		[System.Runtime.Serialization.EnumMember(Value = @"GENERIC")]
		GENERIC = 616,
		
		[System.Runtime.Serialization.EnumMember(Value = @"EXTERNAL")]
		EXTERNAL = 617,
		
	}

	#pragma warning restore // Enable all warnings
}
