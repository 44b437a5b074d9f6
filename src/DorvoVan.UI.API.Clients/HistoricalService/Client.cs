using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace DorvoVan.UI.API.Clients.HistoricalService;

#pragma warning restore 1591

[GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public enum SparklineGranularity
{
    [EnumMember(Value = "OneHour")]
    OneHour = 0,

    [EnumMember(Value = "ThreeHours")]
    ThreeHours = 1,

    [EnumMember(Value = "SixHours")]
    SixHours = 2,

    [EnumMember(Value = "TwelveHours")]
    TwelveHours = 3,

    [EnumMember(Value = "TwentyFourHours")]
    TwentyFourHours = 4
}

[GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public enum StatusCode
{
    [EnumMember(Value = "OK")]
    OK = 0,

    [EnumMember(Value = "Cancelled")]
    Cancelled = 1,

    [EnumMember(Value = "Unknown")]
    Unknown = 2,

    [EnumMember(Value = "InvalidArgument")]
    InvalidArgument = 3,

    [EnumMember(Value = "DeadlineExceeded")]
    DeadlineExceeded = 4,

    [EnumMember(Value = "NotFound")]
    NotFound = 5,

    [EnumMember(Value = "AlreadyExists")]
    AlreadyExists = 6,

    [EnumMember(Value = "PermissionDenied")]
    PermissionDenied = 7,

    [EnumMember(Value = "ResourceExhausted")]
    ResourceExhausted = 8,

    [EnumMember(Value = "FailedPrecondition")]
    FailedPrecondition = 9,

    [EnumMember(Value = "Aborted")]
    Aborted = 10,

    [EnumMember(Value = "OutOfRange")]
    OutOfRange = 11,

    [EnumMember(Value = "Unimplemented")]
    Unimplemented = 12,

    [EnumMember(Value = "Internal")]
    Internal = 13,

    [EnumMember(Value = "Unavailable")]
    Unavailable = 14,

    [EnumMember(Value = "DataLoss")]
    DataLoss = 15,

    [EnumMember(Value = "Unauthenticated")]
    Unauthenticated = 16
}

[GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public enum SupportedFiat
{
    [EnumMember(Value = "USD")]
    USD = 0,

    [EnumMember(Value = "AUD")]
    AUD = 1,

    [EnumMember(Value = "BRL")]
    BRL = 2,

    [EnumMember(Value = "GBP")]
    GBP = 3,

    [EnumMember(Value = "CAD")]
    CAD = 4,

    [EnumMember(Value = "CNY")]
    CNY = 5,

    [EnumMember(Value = "DKK")]
    DKK = 6,

    [EnumMember(Value = "EUR")]
    EUR = 7,

    [EnumMember(Value = "HKD")]
    HKD = 8,

    [EnumMember(Value = "INR")]
    INR = 9,

    [EnumMember(Value = "JPY")]
    JPY = 10,

    [EnumMember(Value = "MYR")]
    MYR = 11,

    [EnumMember(Value = "MXN")]
    MXN = 12,

    [EnumMember(Value = "TWD")]
    TWD = 13,

    [EnumMember(Value = "NZD")]
    NZD = 14,

    [EnumMember(Value = "NOK")]
    NOK = 15,

    [EnumMember(Value = "SGD")]
    SGD = 16,

    [EnumMember(Value = "ZAR")]
    ZAR = 17,

    [EnumMember(Value = "KRW")]
    KRW = 18,

    [EnumMember(Value = "LKR")]
    LKR = 19,

    [EnumMember(Value = "SEK")]
    SEK = 20,

    [EnumMember(Value = "CHF")]
    CHF = 21,

    [EnumMember(Value = "THB")]
    THB = 22,

    [EnumMember(Value = "VEF")]
    VEF = 23,

    [EnumMember(Value = "CZK")]
    CZK = 24,

    [EnumMember(Value = "HUF")]
    HUF = 25,

    [EnumMember(Value = "ILS")]
    ILS = 26,

    [EnumMember(Value = "LTL")]
    LTL = 27,

    [EnumMember(Value = "PLN")]
    PLN = 28,

    [EnumMember(Value = "RUB")]
    RUB = 29,

    [EnumMember(Value = "SAR")]
    SAR = 30,

    [EnumMember(Value = "TRY")]
    TRY = 31,

    [EnumMember(Value = "NGN")]
    NGN = 32,

    [EnumMember(Value = "UAH")]
    UAH = 33,

    [EnumMember(Value = "IDR")]
    IDR = 34,

    [EnumMember(Value = "AED")]
    AED = 35,

    [EnumMember(Value = "AFN")]
    AFN = 36,

    [EnumMember(Value = "ALL")]
    ALL = 37,

    [EnumMember(Value = "AMD")]
    AMD = 38,

    [EnumMember(Value = "ANG")]
    ANG = 39,

    [EnumMember(Value = "AOA")]
    AOA = 40,

    [EnumMember(Value = "ARS")]
    ARS = 41,

    [EnumMember(Value = "AWG")]
    AWG = 42,

    [EnumMember(Value = "AZN")]
    AZN = 43,

    [EnumMember(Value = "BAM")]
    BAM = 44,

    [EnumMember(Value = "BBD")]
    BBD = 45,

    [EnumMember(Value = "BDT")]
    BDT = 46,

    [EnumMember(Value = "BGN")]
    BGN = 47,

    [EnumMember(Value = "BHD")]
    BHD = 48,

    [EnumMember(Value = "BIF")]
    BIF = 49,

    [EnumMember(Value = "BMD")]
    BMD = 50,

    [EnumMember(Value = "BND")]
    BND = 51,

    [EnumMember(Value = "BOB")]
    BOB = 52,

    [EnumMember(Value = "BSD")]
    BSD = 53,

    [EnumMember(Value = "BTN")]
    BTN = 54,

    [EnumMember(Value = "BWP")]
    BWP = 55,

    [EnumMember(Value = "BYN")]
    BYN = 56,

    [EnumMember(Value = "BYR")]
    BYR = 57,

    [EnumMember(Value = "BZD")]
    BZD = 58,

    [EnumMember(Value = "CDF")]
    CDF = 59,

    [EnumMember(Value = "CLF")]
    CLF = 60,

    [EnumMember(Value = "CLP")]
    CLP = 61,

    [EnumMember(Value = "COP")]
    COP = 62,

    [EnumMember(Value = "CRC")]
    CRC = 63,

    [EnumMember(Value = "CUC")]
    CUC = 64,

    [EnumMember(Value = "CUP")]
    CUP = 65,

    [EnumMember(Value = "CVE")]
    CVE = 66,

    [EnumMember(Value = "DJF")]
    DJF = 67,

    [EnumMember(Value = "DOP")]
    DOP = 68,

    [EnumMember(Value = "DZD")]
    DZD = 69,

    [EnumMember(Value = "EGP")]
    EGP = 70,

    [EnumMember(Value = "ERN")]
    ERN = 71,

    [EnumMember(Value = "ETB")]
    ETB = 72,

    [EnumMember(Value = "FJD")]
    FJD = 73,

    [EnumMember(Value = "FKP")]
    FKP = 74,

    [EnumMember(Value = "GEL")]
    GEL = 75,

    [EnumMember(Value = "GGP")]
    GGP = 76,

    [EnumMember(Value = "GHS")]
    GHS = 77,

    [EnumMember(Value = "GIP")]
    GIP = 78,

    [EnumMember(Value = "GMD")]
    GMD = 79,

    [EnumMember(Value = "GNF")]
    GNF = 80,

    [EnumMember(Value = "GTQ")]
    GTQ = 81,

    [EnumMember(Value = "GYD")]
    GYD = 82,

    [EnumMember(Value = "HNL")]
    HNL = 83,

    [EnumMember(Value = "HRK")]
    HRK = 84,

    [EnumMember(Value = "HTG")]
    HTG = 85,

    [EnumMember(Value = "IMP")]
    IMP = 86,

    [EnumMember(Value = "IQD")]
    IQD = 87,

    [EnumMember(Value = "IRR")]
    IRR = 88,

    [EnumMember(Value = "ISK")]
    ISK = 89,

    [EnumMember(Value = "JEP")]
    JEP = 90,

    [EnumMember(Value = "JMD")]
    JMD = 91,

    [EnumMember(Value = "JOD")]
    JOD = 92,

    [EnumMember(Value = "KES")]
    KES = 93,

    [EnumMember(Value = "KGS")]
    KGS = 94,

    [EnumMember(Value = "KHR")]
    KHR = 95,

    [EnumMember(Value = "KMF")]
    KMF = 96,

    [EnumMember(Value = "KPW")]
    KPW = 97,

    [EnumMember(Value = "KWD")]
    KWD = 98,

    [EnumMember(Value = "KYD")]
    KYD = 99,

    [EnumMember(Value = "KZT")]
    KZT = 100,

    [EnumMember(Value = "LAK")]
    LAK = 101,

    [EnumMember(Value = "LBP")]
    LBP = 102,

    [EnumMember(Value = "LRD")]
    LRD = 103,

    [EnumMember(Value = "LSL")]
    LSL = 104,

    [EnumMember(Value = "LVL")]
    LVL = 105,

    [EnumMember(Value = "LYD")]
    LYD = 106,

    [EnumMember(Value = "MAD")]
    MAD = 107,

    [EnumMember(Value = "MDL")]
    MDL = 108,

    [EnumMember(Value = "MGA")]
    MGA = 109,

    [EnumMember(Value = "MKD")]
    MKD = 110,

    [EnumMember(Value = "MMK")]
    MMK = 111,

    [EnumMember(Value = "MNT")]
    MNT = 112,

    [EnumMember(Value = "MOP")]
    MOP = 113,

    [EnumMember(Value = "MRO")]
    MRO = 114,

    [EnumMember(Value = "MUR")]
    MUR = 115,

    [EnumMember(Value = "MVR")]
    MVR = 116,

    [EnumMember(Value = "MWK")]
    MWK = 117,

    [EnumMember(Value = "MZN")]
    MZN = 118,

    [EnumMember(Value = "NAD")]
    NAD = 119,

    [EnumMember(Value = "NIO")]
    NIO = 120,

    [EnumMember(Value = "NPR")]
    NPR = 121,

    [EnumMember(Value = "OMR")]
    OMR = 122,

    [EnumMember(Value = "PAB")]
    PAB = 123,

    [EnumMember(Value = "PEN")]
    PEN = 124,

    [EnumMember(Value = "PGK")]
    PGK = 125,

    [EnumMember(Value = "PHP")]
    PHP = 126,

    [EnumMember(Value = "PKR")]
    PKR = 127,

    [EnumMember(Value = "PYG")]
    PYG = 128,

    [EnumMember(Value = "QAR")]
    QAR = 129,

    [EnumMember(Value = "RON")]
    RON = 130,

    [EnumMember(Value = "RSD")]
    RSD = 131,

    [EnumMember(Value = "RWF")]
    RWF = 132,

    [EnumMember(Value = "SBD")]
    SBD = 133,

    [EnumMember(Value = "SCR")]
    SCR = 134,

    [EnumMember(Value = "SDG")]
    SDG = 135,

    [EnumMember(Value = "SHP")]
    SHP = 136,

    [EnumMember(Value = "SLL")]
    SLL = 137,

    [EnumMember(Value = "SOS")]
    SOS = 138,

    [EnumMember(Value = "SRD")]
    SRD = 139,

    [EnumMember(Value = "STD")]
    STD = 140,

    [EnumMember(Value = "SVC")]
    SVC = 141,

    [EnumMember(Value = "SYP")]
    SYP = 142,

    [EnumMember(Value = "SZL")]
    SZL = 143,

    [EnumMember(Value = "TJS")]
    TJS = 144,

    [EnumMember(Value = "TMT")]
    TMT = 145,

    [EnumMember(Value = "TND")]
    TND = 146,

    [EnumMember(Value = "TOP")]
    TOP = 147,

    [EnumMember(Value = "TTD")]
    TTD = 148,

    [EnumMember(Value = "TZS")]
    TZS = 149,

    [EnumMember(Value = "UGX")]
    UGX = 150,

    [EnumMember(Value = "UYU")]
    UYU = 151,

    [EnumMember(Value = "UZS")]
    UZS = 152,

    [EnumMember(Value = "VND")]
    VND = 153,

    [EnumMember(Value = "VUV")]
    VUV = 154,

    [EnumMember(Value = "WST")]
    WST = 155,

    [EnumMember(Value = "XAF")]
    XAF = 156,

    [EnumMember(Value = "XCD")]
    XCD = 157,

    [EnumMember(Value = "XDR")]
    XDR = 158,

    [EnumMember(Value = "XOF")]
    XOF = 159,

    [EnumMember(Value = "XPF")]
    XPF = 160,

    [EnumMember(Value = "YER")]
    YER = 161,

    [EnumMember(Value = "ZMK")]
    ZMK = 162,

    [EnumMember(Value = "ZMW")]
    ZMW = 163,

    [EnumMember(Value = "ZWL")]
    ZWL = 164
}
