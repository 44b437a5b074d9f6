/*
 * Report time ranges from a week to one year, shortest first.
 */
namespace DorvoVan.UI.State.Features.Individual.Report.Enums;

public enum TimePeriod
{
    Week,
    OneMonth,
    ThreeMonths,
    SixMonths,
    OneYear
}
