using System.ComponentModel;

namespace DorvoVan.Common;

/// <summary>
/// Report exports a user can download. The numbers are this code's own: 1–12 US forms and
/// transaction views, 101–105 files for tax software (the report code treats exactly that range
/// as tax-software downloads), 201 and up other countries' forms. The description is the report
/// name used for download file names.
/// </summary>
public enum ExportType
{
    [Description("IRS Form 8949")]
    IrsForm8949 = 1,

    [Description("Short Term Gains")]
    IrsForm8949ShortTerm = 2,

    [Description("Long Term Gains")]
    IrsForm8949LongTerm = 3,

    [Description("IRS Schedule D")]
    IrsSchedule8949 = 4,

    [Description("Capital Gains")]
    IrsSchedule1 = 5,

    [Description("IRS Forms")]
    IrsCombinedDocument = 6,

    [Description("Income")]
    ViewTransactionsIncome = 11,

    [Description("Audit Trail")]
    ViewTransactionsAuditTrail = 12,

    [Description("TurboTax Online")]
    FileImportTurboTaxOnline = 101,

    [Description("TaxAct")]
    FileImportTaxAct = 102,

    [Description("TaxSlayer")]
    FileImportTaxSlayer = 103,

    [Description("TurboTax Desktop (TXF)")]
    FileImportTurboTaxDesktopTxf = 104,

    [Description("H&R Block Desktop (TXF)")]
    FileImportHrBlockDesktopTxf = 105,

    [Description("CRA Schedule 3")]
    CraSchedule = 201,

    [Description("CRA Income Tax and Benefit Return")]
    CraScheduleAndTaxReturn = 202,

    [Description("ATO Tax Return for Individuals (Supplementary Section)")]
    AtoSchedule = 211,

    [Description("IRD Individual Income Tax Return IR3")]
    IrdSchedule3 = 221,

    [Description("HMRC Capital Gains Tax summary")]
    HmrcCapitalGainsForm = 231,
}
