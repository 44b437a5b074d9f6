namespace DorvoVan.UI.API.Clients.ReportService
{
    /// <summary>
    /// Possible warnings that can be reported for an asset's holdings
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum AssetHoldingsWarning
    {
        /// <summary>
        /// The asset has, at some point, been net-negative.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "AssetNegativeBalance")]
        AssetNegativeBalance = 0,

        [System.Runtime.Serialization.EnumMember(Value = "UnknownPrice")]
        UnknownPrice = 1,

        /// <summary>
        /// The platform has, at some point, been net-negative.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "PlatformNegativeBalance")]
        PlatformNegativeBalance = 2,

        /// <summary>
        /// This asset appears to have been transferred to the platform, but there is no matching incoming transfer.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "PlatformAccountMissingIncomingTransfer")]
        PlatformAccountMissingIncomingTransfer = 3,

        /// <summary>
        /// This asset appears to have been transferred from the platform, but there is no matching outgoing transfer.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "PlatformAccountMissingOutgoingTransfer")]
        PlatformAccountMissingOutgoingTransfer = 4,

        /// <summary>
        /// This asset was found on more than one platform.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "AssetHeldOnMultiplePlatforms")]
        AssetHeldOnMultiplePlatforms = 5,

        /// <summary>
        /// Some or all of the asset's cost basis could not be determined.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "MissingBasis")]
        MissingBasis = 6,
    }

    /// <summary>
    /// Represents the cost basis calculation method
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum CalculationMethod
    {
        [System.Runtime.Serialization.EnumMember(Value = "FIFO")]
        FIFO = 0,

        [System.Runtime.Serialization.EnumMember(Value = "LIFO")]
        LIFO = 1,

        [System.Runtime.Serialization.EnumMember(Value = "ACB")]
        ACB = 2,

        [System.Runtime.Serialization.EnumMember(Value = "HIFO")]
        HIFO = 3,

        [System.Runtime.Serialization.EnumMember(Value = "SharedPool")]
        SharedPool = 4,
    }

    /// <summary>
    /// Represents the time span for charting
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ChartTimeSpan
    {
        [System.Runtime.Serialization.EnumMember(Value = "Week")]
        Week = 0,

        [System.Runtime.Serialization.EnumMember(Value = "Month")]
        Month = 1,

        [System.Runtime.Serialization.EnumMember(Value = "ThreeMonths")]
        ThreeMonths = 2,

        [System.Runtime.Serialization.EnumMember(Value = "SixMonths")]
        SixMonths = 3,

        [System.Runtime.Serialization.EnumMember(Value = "Year")]
        Year = 4,

        [System.Runtime.Serialization.EnumMember(Value = "All")]
        All = 5,
    }

    /// <summary>
    /// The type of report to export.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ExportType
    {
        [System.Runtime.Serialization.EnumMember(Value = "IRS_8949")]
        IRS_8949 = 0,

        [System.Runtime.Serialization.EnumMember(Value = "TurboTaxCsv")]
        TurboTaxCsv = 1,

        [System.Runtime.Serialization.EnumMember(Value = "TaxAct")]
        TaxAct = 2,

        [System.Runtime.Serialization.EnumMember(Value = "TXF")]
        TXF = 3,

        [System.Runtime.Serialization.EnumMember(Value = "TaxSlayerCsv")]
        TaxSlayerCsv = 4,

        [System.Runtime.Serialization.EnumMember(Value = "HR_BLOCK")]
        HR_BLOCK = 5,

        [System.Runtime.Serialization.EnumMember(Value = "IRS_ScheduleD")]
        IRS_ScheduleD = 6,

        [System.Runtime.Serialization.EnumMember(Value = "IRS_8949_Consolidated")]
        IRS_8949_Consolidated = 7,

        [System.Runtime.Serialization.EnumMember(Value = "CRA_Schedule3")]
        CRA_Schedule3 = 8,

        [System.Runtime.Serialization.EnumMember(Value = "CRA_IncomeTax")]
        CRA_IncomeTax = 9,

        [System.Runtime.Serialization.EnumMember(Value = "IRD_IR3")]
        IRD_IR3 = 10,

        [System.Runtime.Serialization.EnumMember(Value = "ATO_TaxReturnSupplement")]
        ATO_TaxReturnSupplement = 11,

        [System.Runtime.Serialization.EnumMember(Value = "HMRC_SA108")]
        HMRC_SA108 = 12,

        [System.Runtime.Serialization.EnumMember(Value = "AgentPacket")]
        AgentPacket = 13,

        [System.Runtime.Serialization.EnumMember(Value = "All")]
        All = 14,

        [System.Runtime.Serialization.EnumMember(Value = "CapitalGains")]
        CapitalGains = 15,

        [System.Runtime.Serialization.EnumMember(Value = "Income")]
        Income = 16,

        [System.Runtime.Serialization.EnumMember(Value = "TheftCasualty")]
        TheftCasualty = 17,

        [System.Runtime.Serialization.EnumMember(Value = "Closing")]
        Closing = 18,

        [System.Runtime.Serialization.EnumMember(Value = "Audit")]
        Audit = 19,

        [System.Runtime.Serialization.EnumMember(Value = "ShortTermGains")]
        ShortTermGains = 20,

        [System.Runtime.Serialization.EnumMember(Value = "LongTermGains")]
        LongTermGains = 21,

        [System.Runtime.Serialization.EnumMember(Value = "BalanceReport")]
        BalanceReport = 22,

        [System.Runtime.Serialization.EnumMember(Value = "TaxEvents")]
        TaxEvents = 23,
    }

    /// <summary>
    /// Represents the state/province export type option for a tax report.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ExportTypeOption
    {
        [System.Runtime.Serialization.EnumMember(Value = "AB")]
        AB = 0,

        [System.Runtime.Serialization.EnumMember(Value = "MB")]
        MB = 1,

        [System.Runtime.Serialization.EnumMember(Value = "NB")]
        NB = 2,

        [System.Runtime.Serialization.EnumMember(Value = "NS")]
        NS = 3,

        [System.Runtime.Serialization.EnumMember(Value = "NU")]
        NU = 4,

        [System.Runtime.Serialization.EnumMember(Value = "PE")]
        PE = 5,

        [System.Runtime.Serialization.EnumMember(Value = "SK")]
        SK = 6,

        [System.Runtime.Serialization.EnumMember(Value = "NL")]
        NL = 7,

        [System.Runtime.Serialization.EnumMember(Value = "QC")]
        QC = 8,

        [System.Runtime.Serialization.EnumMember(Value = "ON")]
        ON = 9,

        [System.Runtime.Serialization.EnumMember(Value = "BC")]
        BC = 10,

        [System.Runtime.Serialization.EnumMember(Value = "NT")]
        NT = 11,

        [System.Runtime.Serialization.EnumMember(Value = "YT")]
        YT = 12,

        [System.Runtime.Serialization.EnumMember(Value = "NonResidents")]
        NonResidents = 13,
    }

    /// <summary>
    /// Various statuses that a report can be in.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ReportStatus
    {
        /// <summary>
        /// A report has been requested but no generation has been attempted.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "NotStarted")]
        NotStarted = 0,

        /// <summary>
        /// A report has been requested, but the generation process has not yet started.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "Queued")]
        Queued = 1,

        /// <summary>
        /// The report status has completed successfully.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "Success")]
        Success = 2,

        /// <summary>
        /// The report status is currently in progress.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "InProgress")]
        InProgress = 3,

        /// <summary>
        /// At some point during the generation process, the report failed.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "Failed")]
        Failed = 4,

        /// <summary>
        /// The report is outdated.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "Outdated")]
        Outdated = 5,

        /// <summary>
        /// The report has been deleted.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "Deleted")]
        Deleted = 6,

        /// <summary>
        /// The report has been canceled.
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = "Canceled")]
        Canceled = 7,
    }

    /// <summary>
    /// gRPC status code
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum StatusCode
    {
        [System.Runtime.Serialization.EnumMember(Value = "OK")]
        OK = 0,

        [System.Runtime.Serialization.EnumMember(Value = "Cancelled")]
        Cancelled = 1,

        [System.Runtime.Serialization.EnumMember(Value = "Unknown")]
        Unknown = 2,

        [System.Runtime.Serialization.EnumMember(Value = "InvalidArgument")]
        InvalidArgument = 3,

        [System.Runtime.Serialization.EnumMember(Value = "DeadlineExceeded")]
        DeadlineExceeded = 4,

        [System.Runtime.Serialization.EnumMember(Value = "NotFound")]
        NotFound = 5,

        [System.Runtime.Serialization.EnumMember(Value = "AlreadyExists")]
        AlreadyExists = 6,

        [System.Runtime.Serialization.EnumMember(Value = "PermissionDenied")]
        PermissionDenied = 7,

        [System.Runtime.Serialization.EnumMember(Value = "ResourceExhausted")]
        ResourceExhausted = 8,

        [System.Runtime.Serialization.EnumMember(Value = "FailedPrecondition")]
        FailedPrecondition = 9,

        [System.Runtime.Serialization.EnumMember(Value = "Aborted")]
        Aborted = 10,

        [System.Runtime.Serialization.EnumMember(Value = "OutOfRange")]
        OutOfRange = 11,

        [System.Runtime.Serialization.EnumMember(Value = "Unimplemented")]
        Unimplemented = 12,

        [System.Runtime.Serialization.EnumMember(Value = "Internal")]
        Internal = 13,

        [System.Runtime.Serialization.EnumMember(Value = "Unavailable")]
        Unavailable = 14,

        [System.Runtime.Serialization.EnumMember(Value = "DataLoss")]
        DataLoss = 15,

        [System.Runtime.Serialization.EnumMember(Value = "Unauthenticated")]
        Unauthenticated = 16,
    }

    /// <summary>
    /// Represents supported fiat currencies.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum SupportedFiat
    {
        [System.Runtime.Serialization.EnumMember(Value = "USD")]
        USD = 0,

        [System.Runtime.Serialization.EnumMember(Value = "AUD")]
        AUD = 1,

        [System.Runtime.Serialization.EnumMember(Value = "BRL")]
        BRL = 2,

        [System.Runtime.Serialization.EnumMember(Value = "GBP")]
        GBP = 3,

        [System.Runtime.Serialization.EnumMember(Value = "CAD")]
        CAD = 4,

        [System.Runtime.Serialization.EnumMember(Value = "CNY")]
        CNY = 5,

        [System.Runtime.Serialization.EnumMember(Value = "DKK")]
        DKK = 6,

        [System.Runtime.Serialization.EnumMember(Value = "EUR")]
        EUR = 7,

        [System.Runtime.Serialization.EnumMember(Value = "HKD")]
        HKD = 8,

        [System.Runtime.Serialization.EnumMember(Value = "INR")]
        INR = 9,

        [System.Runtime.Serialization.EnumMember(Value = "JPY")]
        JPY = 10,

        [System.Runtime.Serialization.EnumMember(Value = "MYR")]
        MYR = 11,

        [System.Runtime.Serialization.EnumMember(Value = "MXN")]
        MXN = 12,

        [System.Runtime.Serialization.EnumMember(Value = "TWD")]
        TWD = 13,

        [System.Runtime.Serialization.EnumMember(Value = "NZD")]
        NZD = 14,

        [System.Runtime.Serialization.EnumMember(Value = "NOK")]
        NOK = 15,

        [System.Runtime.Serialization.EnumMember(Value = "SGD")]
        SGD = 16,

        [System.Runtime.Serialization.EnumMember(Value = "ZAR")]
        ZAR = 17,

        [System.Runtime.Serialization.EnumMember(Value = "KRW")]
        KRW = 18,

        [System.Runtime.Serialization.EnumMember(Value = "LKR")]
        LKR = 19,

        [System.Runtime.Serialization.EnumMember(Value = "SEK")]
        SEK = 20,

        [System.Runtime.Serialization.EnumMember(Value = "CHF")]
        CHF = 21,

        [System.Runtime.Serialization.EnumMember(Value = "THB")]
        THB = 22,

        [System.Runtime.Serialization.EnumMember(Value = "VEF")]
        VEF = 23,

        [System.Runtime.Serialization.EnumMember(Value = "CZK")]
        CZK = 24,

        [System.Runtime.Serialization.EnumMember(Value = "HUF")]
        HUF = 25,

        [System.Runtime.Serialization.EnumMember(Value = "ILS")]
        ILS = 26,

        [System.Runtime.Serialization.EnumMember(Value = "LTL")]
        LTL = 27,

        [System.Runtime.Serialization.EnumMember(Value = "PLN")]
        PLN = 28,

        [System.Runtime.Serialization.EnumMember(Value = "RUB")]
        RUB = 29,

        [System.Runtime.Serialization.EnumMember(Value = "SAR")]
        SAR = 30,

        [System.Runtime.Serialization.EnumMember(Value = "TRY")]
        TRY = 31,

        [System.Runtime.Serialization.EnumMember(Value = "NGN")]
        NGN = 32,

        [System.Runtime.Serialization.EnumMember(Value = "UAH")]
        UAH = 33,

        [System.Runtime.Serialization.EnumMember(Value = "IDR")]
        IDR = 34,

        [System.Runtime.Serialization.EnumMember(Value = "AED")]
        AED = 35,

        [System.Runtime.Serialization.EnumMember(Value = "AFN")]
        AFN = 36,

        [System.Runtime.Serialization.EnumMember(Value = "ALL")]
        ALL = 37,

        [System.Runtime.Serialization.EnumMember(Value = "AMD")]
        AMD = 38,

        [System.Runtime.Serialization.EnumMember(Value = "ANG")]
        ANG = 39,

        [System.Runtime.Serialization.EnumMember(Value = "AOA")]
        AOA = 40,

        [System.Runtime.Serialization.EnumMember(Value = "ARS")]
        ARS = 41,

        [System.Runtime.Serialization.EnumMember(Value = "AWG")]
        AWG = 42,

        [System.Runtime.Serialization.EnumMember(Value = "AZN")]
        AZN = 43,

        [System.Runtime.Serialization.EnumMember(Value = "BAM")]
        BAM = 44,

        [System.Runtime.Serialization.EnumMember(Value = "BBD")]
        BBD = 45,

        [System.Runtime.Serialization.EnumMember(Value = "BDT")]
        BDT = 46,

        [System.Runtime.Serialization.EnumMember(Value = "BGN")]
        BGN = 47,

        [System.Runtime.Serialization.EnumMember(Value = "BHD")]
        BHD = 48,

        [System.Runtime.Serialization.EnumMember(Value = "BIF")]
        BIF = 49,

        [System.Runtime.Serialization.EnumMember(Value = "BMD")]
        BMD = 50,

        [System.Runtime.Serialization.EnumMember(Value = "BND")]
        BND = 51,

        [System.Runtime.Serialization.EnumMember(Value = "BOB")]
        BOB = 52,

        [System.Runtime.Serialization.EnumMember(Value = "BSD")]
        BSD = 53,

        [System.Runtime.Serialization.EnumMember(Value = "BTN")]
        BTN = 54,

        [System.Runtime.Serialization.EnumMember(Value = "BWP")]
        BWP = 55,

        [System.Runtime.Serialization.EnumMember(Value = "BYN")]
        BYN = 56,

        [System.Runtime.Serialization.EnumMember(Value = "BYR")]
        BYR = 57,

        [System.Runtime.Serialization.EnumMember(Value = "BZD")]
        BZD = 58,

        [System.Runtime.Serialization.EnumMember(Value = "CDF")]
        CDF = 59,

        [System.Runtime.Serialization.EnumMember(Value = "CLF")]
        CLF = 60,

        [System.Runtime.Serialization.EnumMember(Value = "CLP")]
        CLP = 61,

        [System.Runtime.Serialization.EnumMember(Value = "COP")]
        COP = 62,

        [System.Runtime.Serialization.EnumMember(Value = "CRC")]
        CRC = 63,

        [System.Runtime.Serialization.EnumMember(Value = "CUC")]
        CUC = 64,

        [System.Runtime.Serialization.EnumMember(Value = "CUP")]
        CUP = 65,

        [System.Runtime.Serialization.EnumMember(Value = "CVE")]
        CVE = 66,

        [System.Runtime.Serialization.EnumMember(Value = "DJF")]
        DJF = 67,

        [System.Runtime.Serialization.EnumMember(Value = "DOP")]
        DOP = 68,

        [System.Runtime.Serialization.EnumMember(Value = "DZD")]
        DZD = 69,

        [System.Runtime.Serialization.EnumMember(Value = "EGP")]
        EGP = 70,

        [System.Runtime.Serialization.EnumMember(Value = "ERN")]
        ERN = 71,

        [System.Runtime.Serialization.EnumMember(Value = "ETB")]
        ETB = 72,

        [System.Runtime.Serialization.EnumMember(Value = "FJD")]
        FJD = 73,

        [System.Runtime.Serialization.EnumMember(Value = "FKP")]
        FKP = 74,

        [System.Runtime.Serialization.EnumMember(Value = "GEL")]
        GEL = 75,

        [System.Runtime.Serialization.EnumMember(Value = "GGP")]
        GGP = 76,

        [System.Runtime.Serialization.EnumMember(Value = "GHS")]
        GHS = 77,

        [System.Runtime.Serialization.EnumMember(Value = "GIP")]
        GIP = 78,

        [System.Runtime.Serialization.EnumMember(Value = "GMD")]
        GMD = 79,

        [System.Runtime.Serialization.EnumMember(Value = "GNF")]
        GNF = 80,

        [System.Runtime.Serialization.EnumMember(Value = "GTQ")]
        GTQ = 81,

        [System.Runtime.Serialization.EnumMember(Value = "GYD")]
        GYD = 82,

        [System.Runtime.Serialization.EnumMember(Value = "HNL")]
        HNL = 83,

        [System.Runtime.Serialization.EnumMember(Value = "HRK")]
        HRK = 84,

        [System.Runtime.Serialization.EnumMember(Value = "HTG")]
        HTG = 85,

        [System.Runtime.Serialization.EnumMember(Value = "IMP")]
        IMP = 86,

        [System.Runtime.Serialization.EnumMember(Value = "IQD")]
        IQD = 87,

        [System.Runtime.Serialization.EnumMember(Value = "IRR")]
        IRR = 88,

        [System.Runtime.Serialization.EnumMember(Value = "ISK")]
        ISK = 89,

        [System.Runtime.Serialization.EnumMember(Value = "JEP")]
        JEP = 90,

        [System.Runtime.Serialization.EnumMember(Value = "JMD")]
        JMD = 91,

        [System.Runtime.Serialization.EnumMember(Value = "JOD")]
        JOD = 92,

        [System.Runtime.Serialization.EnumMember(Value = "KES")]
        KES = 93,

        [System.Runtime.Serialization.EnumMember(Value = "KGS")]
        KGS = 94,

        [System.Runtime.Serialization.EnumMember(Value = "KHR")]
        KHR = 95,

        [System.Runtime.Serialization.EnumMember(Value = "KMF")]
        KMF = 96,

        [System.Runtime.Serialization.EnumMember(Value = "KPW")]
        KPW = 97,

        [System.Runtime.Serialization.EnumMember(Value = "KWD")]
        KWD = 98,

        [System.Runtime.Serialization.EnumMember(Value = "KYD")]
        KYD = 99,

        [System.Runtime.Serialization.EnumMember(Value = "KZT")]
        KZT = 100,

        [System.Runtime.Serialization.EnumMember(Value = "LAK")]
        LAK = 101,

        [System.Runtime.Serialization.EnumMember(Value = "LBP")]
        LBP = 102,

        [System.Runtime.Serialization.EnumMember(Value = "LRD")]
        LRD = 103,

        [System.Runtime.Serialization.EnumMember(Value = "LSL")]
        LSL = 104,

        [System.Runtime.Serialization.EnumMember(Value = "LVL")]
        LVL = 105,

        [System.Runtime.Serialization.EnumMember(Value = "LYD")]
        LYD = 106,

        [System.Runtime.Serialization.EnumMember(Value = "MAD")]
        MAD = 107,

        [System.Runtime.Serialization.EnumMember(Value = "MDL")]
        MDL = 108,

        [System.Runtime.Serialization.EnumMember(Value = "MGA")]
        MGA = 109,

        [System.Runtime.Serialization.EnumMember(Value = "MKD")]
        MKD = 110,

        [System.Runtime.Serialization.EnumMember(Value = "MMK")]
        MMK = 111,

        [System.Runtime.Serialization.EnumMember(Value = "MNT")]
        MNT = 112,

        [System.Runtime.Serialization.EnumMember(Value = "MOP")]
        MOP = 113,

        [System.Runtime.Serialization.EnumMember(Value = "MRO")]
        MRO = 114,

        [System.Runtime.Serialization.EnumMember(Value = "MUR")]
        MUR = 115,

        [System.Runtime.Serialization.EnumMember(Value = "MVR")]
        MVR = 116,

        [System.Runtime.Serialization.EnumMember(Value = "MWK")]
        MWK = 117,

        [System.Runtime.Serialization.EnumMember(Value = "MZN")]
        MZN = 118,

        [System.Runtime.Serialization.EnumMember(Value = "NAD")]
        NAD = 119,

        [System.Runtime.Serialization.EnumMember(Value = "NIO")]
        NIO = 120,

        [System.Runtime.Serialization.EnumMember(Value = "NPR")]
        NPR = 121,

        [System.Runtime.Serialization.EnumMember(Value = "OMR")]
        OMR = 122,

        [System.Runtime.Serialization.EnumMember(Value = "PAB")]
        PAB = 123,

        [System.Runtime.Serialization.EnumMember(Value = "PEN")]
        PEN = 124,

        [System.Runtime.Serialization.EnumMember(Value = "PGK")]
        PGK = 125,

        [System.Runtime.Serialization.EnumMember(Value = "PHP")]
        PHP = 126,

        [System.Runtime.Serialization.EnumMember(Value = "PKR")]
        PKR = 127,

        [System.Runtime.Serialization.EnumMember(Value = "PYG")]
        PYG = 128,

        [System.Runtime.Serialization.EnumMember(Value = "QAR")]
        QAR = 129,

        [System.Runtime.Serialization.EnumMember(Value = "RON")]
        RON = 130,

        [System.Runtime.Serialization.EnumMember(Value = "RSD")]
        RSD = 131,

        [System.Runtime.Serialization.EnumMember(Value = "RWF")]
        RWF = 132,

        [System.Runtime.Serialization.EnumMember(Value = "SBD")]
        SBD = 133,

        [System.Runtime.Serialization.EnumMember(Value = "SCR")]
        SCR = 134,

        [System.Runtime.Serialization.EnumMember(Value = "SDG")]
        SDG = 135,

        [System.Runtime.Serialization.EnumMember(Value = "SHP")]
        SHP = 136,

        [System.Runtime.Serialization.EnumMember(Value = "SLL")]
        SLL = 137,

        [System.Runtime.Serialization.EnumMember(Value = "SOS")]
        SOS = 138,

        [System.Runtime.Serialization.EnumMember(Value = "SRD")]
        SRD = 139,

        [System.Runtime.Serialization.EnumMember(Value = "STD")]
        STD = 140,

        [System.Runtime.Serialization.EnumMember(Value = "SVC")]
        SVC = 141,

        [System.Runtime.Serialization.EnumMember(Value = "SYP")]
        SYP = 142,

        [System.Runtime.Serialization.EnumMember(Value = "SZL")]
        SZL = 143,

        [System.Runtime.Serialization.EnumMember(Value = "TJS")]
        TJS = 144,

        [System.Runtime.Serialization.EnumMember(Value = "TMT")]
        TMT = 145,

        [System.Runtime.Serialization.EnumMember(Value = "TND")]
        TND = 146,

        [System.Runtime.Serialization.EnumMember(Value = "TOP")]
        TOP = 147,

        [System.Runtime.Serialization.EnumMember(Value = "TTD")]
        TTD = 148,

        [System.Runtime.Serialization.EnumMember(Value = "TZS")]
        TZS = 149,

        [System.Runtime.Serialization.EnumMember(Value = "UGX")]
        UGX = 150,

        [System.Runtime.Serialization.EnumMember(Value = "UYU")]
        UYU = 151,

        [System.Runtime.Serialization.EnumMember(Value = "UZS")]
        UZS = 152,

        [System.Runtime.Serialization.EnumMember(Value = "VND")]
        VND = 153,

        [System.Runtime.Serialization.EnumMember(Value = "VUV")]
        VUV = 154,

        [System.Runtime.Serialization.EnumMember(Value = "WST")]
        WST = 155,

        [System.Runtime.Serialization.EnumMember(Value = "XAF")]
        XAF = 156,

        [System.Runtime.Serialization.EnumMember(Value = "XCD")]
        XCD = 157,

        [System.Runtime.Serialization.EnumMember(Value = "XDR")]
        XDR = 158,

        [System.Runtime.Serialization.EnumMember(Value = "XOF")]
        XOF = 159,

        [System.Runtime.Serialization.EnumMember(Value = "XPF")]
        XPF = 160,

        [System.Runtime.Serialization.EnumMember(Value = "YER")]
        YER = 161,

        [System.Runtime.Serialization.EnumMember(Value = "ZMK")]
        ZMK = 162,

        [System.Runtime.Serialization.EnumMember(Value = "ZMW")]
        ZMW = 163,

        [System.Runtime.Serialization.EnumMember(Value = "ZWL")]
        ZWL = 164,
    }

    /// <summary>
    /// Represents the tagging for an action.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum Tag
    {
        [System.Runtime.Serialization.EnumMember(Value = "Unknown")]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMember(Value = "Credit")]
        Credit = 1,

        [System.Runtime.Serialization.EnumMember(Value = "Debit")]
        Debit = 2,

        [System.Runtime.Serialization.EnumMember(Value = "PlatformFee")]
        PlatformFee = 3,

        [System.Runtime.Serialization.EnumMember(Value = "NetworkFee")]
        NetworkFee = 4,

        [System.Runtime.Serialization.EnumMember(Value = "Balance")]
        Balance = 5,

        [System.Runtime.Serialization.EnumMember(Value = "Margin")]
        Margin = 6,

        [System.Runtime.Serialization.EnumMember(Value = "MarginGain")]
        MarginGain = 7,
    }
}
