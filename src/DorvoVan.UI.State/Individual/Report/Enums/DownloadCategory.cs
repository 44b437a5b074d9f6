/*
 * Download categories numbered in steps of ten, from 10 to 50, so the default value 0 matches
 * none.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Enums;

public enum DownloadCategory
{
    Irs = 10,
    Tax = 20,
    Csv = 30,
    Cra = 40,
    Hmrc = 50
}
