/*
 * Each member is a three-letter currency code whose number is what crosses the API, so reordering
 * or renumbering members would make the two sides read different currencies. Its Description text
 * feeds the fiat asset id, so any edit to that text, even to case or punctuation, changes the id
 * built from it. Numbers run without gaps from USD = 0 to ZWL = 164, in runs of different sort
 * orders.
 */
using System.ComponentModel;

namespace DorvoVan.Common;

/// <summary>
/// Fiat currencies, with the numbers of the API enums of the same name. The description is the
/// currency's name; with the code it makes up the fiat asset id (e.g. EUR~EURO~MEMBER~COUNTRIES).
/// </summary>
public enum SupportedFiat
{
    /// <summary>
    /// USD has 0, so default(SupportedFiat), an unset field and a missing value read as the number
    /// 0 all come out as USD rather than as an error.
    /// </summary>
    [Description("United States Dollar")]
    USD = 0,
    /// <summary>
    /// Entries 1 to 23 are in alphabetical order of their descriptions, from Australian Dollar to
    /// Venezuelan Bolivar Fuerte, not of their codes. That is why GBP (3, British Pound Sterling)
    /// sits between BRL (2) and CAD (4).
    /// </summary>
    [Description("Australian Dollar")]
    AUD = 1,
    [Description("Brazilian Real")]
    BRL = 2,
    [Description("British Pound Sterling")]
    GBP = 3,
    [Description("Canadian Dollar")]
    CAD = 4,
    [Description("Chinese Yuan")]
    CNY = 5,
    [Description("Danish Krone")]
    DKK = 6,
    [Description("Euro Member Countries")]
    EUR = 7,
    [Description("Hong Kong Dollar")]
    HKD = 8,
    [Description("Indian Rupee")]
    INR = 9,
    [Description("Japanese Yen")]
    JPY = 10,
    [Description("Malaysian Ringgit")]
    MYR = 11,
    [Description("Mexican Peso")]
    MXN = 12,
    [Description("New Taiwan Dollar")]
    TWD = 13,
    [Description("New Zealand Dollar")]
    NZD = 14,
    [Description("Norwegian Krone")]
    NOK = 15,
    [Description("Singapore Dollar")]
    SGD = 16,
    [Description("South African Rand")]
    ZAR = 17,
    [Description("South Korean Won")]
    KRW = 18,
    [Description("Sri Lankan Rupee")]
    LKR = 19,
    [Description("Swedish Krona")]
    SEK = 20,
    [Description("Swiss Franc")]
    CHF = 21,
    [Description("Thai Baht")]
    THB = 22,
    [Description("Venezuelan Bolivar Fuerte")]
    VEF = 23,
    /// <summary>
    /// A second run sorted by description starts here, from Czech Republic Koruna (24) to Turkish
    /// Lira (31). It is followed by NGN, UAH, IDR and AED (32–35), which follow no sort order. A
    /// new currency therefore cannot be slotted in by name without shifting numbers the API relies
    /// on.
    /// </summary>
    [Description("Czech Republic Koruna")]
    CZK = 24,
    [Description("Hungarian Forint")]
    HUF = 25,
    [Description("Israeli New Sheqel")]
    ILS = 26,
    [Description("Lithuanian Litas")]
    LTL = 27,
    [Description("Polish Zloty")]
    PLN = 28,
    [Description("Russian Ruble")]
    RUB = 29,
    [Description("Saudi Riyal")]
    SAR = 30,
    /// <summary>
    /// TRY is a valid member name because C# keywords are case-sensitive and only the lower-case
    /// try is reserved.
    /// </summary>
    [Description("Turkish Lira")]
    TRY = 31,
    [Description("Nigerian Naira")]
    NGN = 32,
    [Description("Ukrainian Hryvnia")]
    UAH = 33,
    [Description("Indonesian Rupiah")]
    IDR = 34,
    [Description("United Arab Emirates Dirham")]
    AED = 35,
    /// <summary>
    /// From AFN (36) to ZWL (164) the members run in alphabetical order of their codes. Currencies
    /// already placed in 0–35 do not appear again, so AUD, for example, is absent from this run.
    /// </summary>
    [Description("Afghan Afghani")]
    AFN = 36,
    [Description("Albanian Lek")]
    ALL = 37,
    [Description("Armenian Dram")]
    AMD = 38,
    [Description("Netherlands Antillean Guilder")]
    ANG = 39,
    [Description("Angolan Kwanza")]
    AOA = 40,
    [Description("Argentine Peso")]
    ARS = 41,
    [Description("Aruban Florin")]
    AWG = 42,
    [Description("Azerbaijani Manat")]
    AZN = 43,
    [Description("Bosnia-Herzegovina Convertible Mark")]
    BAM = 44,
    [Description("Barbadian Dollar")]
    BBD = 45,
    [Description("Bangladeshi Taka")]
    BDT = 46,
    [Description("Bulgarian Lev")]
    BGN = 47,
    [Description("Bahraini Dinar")]
    BHD = 48,
    [Description("Burundian Franc")]
    BIF = 49,
    [Description("Bermudan Dollar")]
    BMD = 50,
    [Description("Brunei Dollar")]
    BND = 51,
    [Description("Bolivian Boliviano")]
    BOB = 52,
    [Description("Bahamian Dollar")]
    BSD = 53,
    [Description("Bhutanese Ngultrum")]
    BTN = 54,
    [Description("Botswanan Pula")]
    BWP = 55,
    [Description("Belarusian Ruble")]
    BYN = 56,
    /// <summary>
    /// BYR and BYN (56) are separate members with separate numbers and descriptions, so they give
    /// two different fiat asset ids. Only the parenthesised text tells the two Belarusian Ruble
    /// descriptions apart.
    /// </summary>
    [Description("Belarusian Ruble (2000-2016)")]
    BYR = 57,
    [Description("Belize Dollar")]
    BZD = 58,
    [Description("Congolese Franc")]
    CDF = 59,
    [Description("Chilean Unit of Account (UF)")]
    CLF = 60,
    [Description("Chilean Peso")]
    CLP = 61,
    [Description("Colombian Peso")]
    COP = 62,
    [Description("Costa Rican Colon")]
    CRC = 63,
    [Description("Cuban Convertible Peso")]
    CUC = 64,
    [Description("Cuban Peso")]
    CUP = 65,
    [Description("Cape Verdean Escudo")]
    CVE = 66,
    [Description("Djiboutian Franc")]
    DJF = 67,
    [Description("Dominican Peso")]
    DOP = 68,
    [Description("Algerian Dinar")]
    DZD = 69,
    [Description("Egyptian Pound")]
    EGP = 70,
    [Description("Eritrean Nakfa")]
    ERN = 71,
    [Description("Ethiopian Birr")]
    ETB = 72,
    [Description("Fijian Dollar")]
    FJD = 73,
    [Description("Falkland Islands Pound")]
    FKP = 74,
    [Description("Georgian Lari")]
    GEL = 75,
    [Description("Guernsey Pound")]
    GGP = 76,
    [Description("Ghanaian Cedi")]
    GHS = 77,
    [Description("Gibraltar Pound")]
    GIP = 78,
    [Description("Gambian Dalasi")]
    GMD = 79,
    [Description("Guinean Franc")]
    GNF = 80,
    [Description("Guatemalan Quetzal")]
    GTQ = 81,
    [Description("Guyanaese Dollar")]
    GYD = 82,
    [Description("Honduran Lempira")]
    HNL = 83,
    [Description("Croatian Kuna")]
    HRK = 84,
    [Description("Haitian Gourde")]
    HTG = 85,
    [Description("Manx Pound")]
    IMP = 86,
    [Description("Iraqi Dinar")]
    IQD = 87,
    [Description("Iranian Rial")]
    IRR = 88,
    [Description("Icelandic Krona")]
    ISK = 89,
    [Description("Jersey Pound")]
    JEP = 90,
    [Description("Jamaican Dollar")]
    JMD = 91,
    [Description("Jordanian Dinar")]
    JOD = 92,
    [Description("Kenyan Shilling")]
    KES = 93,
    [Description("Kyrgystani Som")]
    KGS = 94,
    [Description("Cambodian Riel")]
    KHR = 95,
    [Description("Comorian Franc")]
    KMF = 96,
    [Description("North Korean Won")]
    KPW = 97,
    [Description("Kuwaiti Dinar")]
    KWD = 98,
    [Description("Cayman Islands Dollar")]
    KYD = 99,
    [Description("Kazakhstani Tenge")]
    KZT = 100,
    [Description("Laotian Kip")]
    LAK = 101,
    [Description("Lebanese Pound")]
    LBP = 102,
    [Description("Liberian Dollar")]
    LRD = 103,
    [Description("Lesotho Loti")]
    LSL = 104,
    [Description("Latvian Lats")]
    LVL = 105,
    [Description("Libyan Dinar")]
    LYD = 106,
    [Description("Moroccan Dirham")]
    MAD = 107,
    [Description("Moldovan Leu")]
    MDL = 108,
    [Description("Malagasy Ariary")]
    MGA = 109,
    [Description("Macedonian Denar")]
    MKD = 110,
    [Description("Myanma Kyat")]
    MMK = 111,
    [Description("Mongolian Tugrik")]
    MNT = 112,
    [Description("Macanese Pataca")]
    MOP = 113,
    [Description("Mauritanian Ouguiya")]
    MRO = 114,
    [Description("Mauritian Rupee")]
    MUR = 115,
    [Description("Maldivian Rufiyaa")]
    MVR = 116,
    [Description("Malawian Kwacha")]
    MWK = 117,
    [Description("Mozambican Metical")]
    MZN = 118,
    [Description("Namibian Dollar")]
    NAD = 119,
    [Description("Nicaraguan Cordoba")]
    NIO = 120,
    [Description("Nepalese Rupee")]
    NPR = 121,
    [Description("Omani Rial")]
    OMR = 122,
    [Description("Panamanian Balboa")]
    PAB = 123,
    [Description("Peruvian Nuevo Sol")]
    PEN = 124,
    [Description("Papua New Guinean Kina")]
    PGK = 125,
    [Description("Philippine Peso")]
    PHP = 126,
    [Description("Pakistani Rupee")]
    PKR = 127,
    [Description("Paraguayan Guarani")]
    PYG = 128,
    [Description("Qatari Rial")]
    QAR = 129,
    [Description("Romanian Leu")]
    RON = 130,
    [Description("Serbian Dinar")]
    RSD = 131,
    [Description("Rwandan Franc")]
    RWF = 132,
    [Description("Solomon Islands Dollar")]
    SBD = 133,
    [Description("Seychellois Rupee")]
    SCR = 134,
    [Description("Sudanese Pound")]
    SDG = 135,
    [Description("Saint Helena Pound")]
    SHP = 136,
    [Description("Sierra Leonean Leone")]
    SLL = 137,
    [Description("Somali Shilling")]
    SOS = 138,
    [Description("Surinamese Dollar")]
    SRD = 139,
    [Description("Sao Tome and Principe Dobra")]
    STD = 140,
    [Description("Salvadoran Colon")]
    SVC = 141,
    [Description("Syrian Pound")]
    SYP = 142,
    [Description("Swazi Lilangeni")]
    SZL = 143,
    [Description("Tajikistani Somoni")]
    TJS = 144,
    [Description("Turkmenistani Manat")]
    TMT = 145,
    [Description("Tunisian Dinar")]
    TND = 146,
    /// <summary>
    /// Descriptions can contain apostrophes, hyphens and parentheses, as in Tongan Pa'anga,
    /// Bosnia-Herzegovina Convertible Mark and Chilean Unit of Account (UF). Any code that turns a
    /// description into an asset id or file text meets these characters exactly as written.
    /// </summary>
    [Description("Tongan Pa'anga")]
    TOP = 147,
    [Description("Trinidad and Tobago Dollar")]
    TTD = 148,
    [Description("Tanzanian Shilling")]
    TZS = 149,
    [Description("Ugandan Shilling")]
    UGX = 150,
    [Description("Uruguayan Peso")]
    UYU = 151,
    [Description("Uzbekistan Som")]
    UZS = 152,
    [Description("Vietnamese Dong")]
    VND = 153,
    [Description("Vanuatu Vatu")]
    VUV = 154,
    [Description("Samoan Tala")]
    WST = 155,
    [Description("CFA Franc BEAC")]
    XAF = 156,
    [Description("East Caribbean Dollar")]
    XCD = 157,
    [Description("Special Drawing Rights")]
    XDR = 158,
    [Description("CFA Franc BCEAO")]
    XOF = 159,
    [Description("CFP Franc")]
    XPF = 160,
    [Description("Yemeni Rial")]
    YER = 161,
    /// <summary>
    /// Like BYR, ZMK keeps its own number beside ZMW (163), and the qualifier in its description
    /// keeps the two names distinct.
    /// </summary>
    [Description("Zambian Kwacha (pre-2013)")]
    ZMK = 162,
    [Description("Zambian Kwacha")]
    ZMW = 163,
    /// <summary>
    /// 164 is the highest number. A cast such as (SupportedFiat)165 still compiles and gives a
    /// value with no member name and no Description attribute, so code reading the description has
    /// to handle that case.
    /// </summary>
    [Description("Zimbabwean Dollar")]
    ZWL = 164,
}
