/*
 * Renders the report "Summary" portlet. While the selected report's overview values are not
 * loaded, it shows only a vertical loader. Once they are loaded, it shows the capital-gains, other
 * and taxable-income summary cards, and each card reports clicks through HandleDetailsClick. The
 * clicked item is stored in _selectedReportSummaryDetails, and its Type string picks the details
 * component rendered above the cards. Every details component gets an OnCloseClick callback that
 * clears the selection, which brings back the plain card view.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary;

public class ReportSummary : ReportSummaryBase
{
    /// <summary>
    /// Holds the details item that is currently open. When it is null, the switch below matches no
    /// case and no details panel is rendered.
    /// </summary>
    private ReportSummaryDetails? _selectedReportSummaryDetails;

    private const string ReportSummaryPortletClass =
        "py-3 relative -mb-5 sm:mb-0 bg-gray-100 sm:bg-white border-t-0 border-b-0 border-l-0 border-r-0 sm:border-t sm:border-b sm:border-l sm:border-r";

    /// <summary>
    /// Clicks on an item whose value is exactly zero are ignored, because IsDetailsViewAvailable
    /// returns false only for zero. A null or non-zero value opens the panel for that item.
    /// </summary>
    private void HandleDetailsClick(ReportSummaryDetails selectedReportDetails)
    {
        if (!IsDetailsViewAvailable(selectedReportDetails.Value)) return;
        _selectedReportSummaryDetails = selectedReportDetails;
        StateHasChanged();
    }

    /// <summary>
    /// No explicit re-render is needed here. The close callback is created with this component as
    /// its receiver, so Blazor re-renders this component after the handler runs.
    /// </summary>
    private void HandleDetailsClose()
    {
        _selectedReportSummaryDetails = null;
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Portlet>(0);
        __builder.AddComponentParameter(1, "HeaderText", "Summary");
        __builder.AddComponentParameter(2, "Divider", false);
        __builder.AddComponentParameter(3, "Class", ReportSummaryPortletClass);
        __builder.AddAttribute(4, "Body", (RenderFragment)delegate(RenderTreeBuilder __builder2)
        {
            // A null selected report, or any loading state other than Loaded, skips this branch
            // and falls through to the loader markup below.
            if (ReportState.Value.SelectedReport?.OverviewValues.LoadingValue == LoadingValue.Loaded)
            {
                // A type not listed below, or no selection at all, renders no details panel, but
                // the summary cards are still shown.
                switch (_selectedReportSummaryDetails?.Type)
                {
                    // The short-term, long-term and total capital gain rows and the total loss and
                    // profit rows all open the same CapitalGainDetails view.
                    case "ShortTermCapitalGain":
                    case "LongTermCapitalGain":
                    case "TotalCapitalGain":
                    case "TotalLoss":
                    case "TotalProfit":
                    {
                        __builder2.OpenComponent<CapitalGainDetails>(5);
                        __builder2.AddComponentParameter(6, "ReportSummaryDetails", _selectedReportSummaryDetails);
                        __builder2.AddComponentParameter(7, "OnCloseClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, HandleDetailsClose));
                        __builder2.CloseComponent();
                        break;
                    }
                    // All income categories and the taxable-income total share
                    // TaxableIncomeDetails. Only the selected item passed in tells that view which
                    // category to show.
                    case "Airdrop":
                    case "Staking":
                    case "Interest":
                    case "Mining":
                    case "Reward":
                    case "Income":
                    case "Other":
                    case "Forks":
                    case "IncomingGifts":
                    case "RoyaltyIncome":
                    case "TotalTaxableIncome":
                    {
                        __builder2.OpenComponent<TaxableIncomeDetails>(8);
                        __builder2.AddComponentParameter(9, "ReportSummaryDetails", _selectedReportSummaryDetails);
                        __builder2.AddComponentParameter(10, "OnCloseClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, HandleDetailsClose));
                        __builder2.CloseComponent();
                        break;
                    }
                    // Each of the remaining types maps one-to-one to its own details component.
                    case "OutgoingGifts":
                    {
                        __builder2.OpenComponent<OutgoingEntryDetails>(11);
                        __builder2.AddComponentParameter(12, "ReportSummaryDetails", _selectedReportSummaryDetails);
                        __builder2.AddComponentParameter(13, "OnCloseClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, HandleDetailsClose));
                        __builder2.CloseComponent();
                        break;
                    }
                    case "MissingBasisReconciliation":
                    {
                        __builder2.OpenComponent<MissingBasisReconciliationDetails>(14);
                        __builder2.AddComponentParameter(15, "ReportSummaryDetails", _selectedReportSummaryDetails);
                        __builder2.AddComponentParameter(16, "OnCloseClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, HandleDetailsClose));
                        __builder2.CloseComponent();
                        break;
                    }
                    case "TaxLossHarvesting":
                    {
                        __builder2.OpenComponent<TaxLossHarvestingDetails>(17);
                        __builder2.AddComponentParameter(18, "ReportSummaryDetails", _selectedReportSummaryDetails);
                        __builder2.AddComponentParameter(19, "OnCloseClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, HandleDetailsClose));
                        __builder2.CloseComponent();
                        break;
                    }
                    case "EndOfYearPosition":
                    {
                        __builder2.OpenComponent<EndOfYearPositionDetails>(20);
                        __builder2.AddComponentParameter(21, "ReportSummaryDetails", _selectedReportSummaryDetails);
                        __builder2.AddComponentParameter(22, "OnCloseClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, HandleDetailsClose));
                        __builder2.CloseComponent();
                        break;
                    }
                }

                // Two-column grid from the md breakpoint up. The left column stacks the
                // capital-gains and other summaries, and the right column holds the taxable-income
                // summary.
                __builder2.OpenElement(23, "div");
                __builder2.AddAttribute(24, "class", ChartSummaryWrapperClass);
                __builder2.OpenElement(25, "div");
                __builder2.OpenComponent<CapitalGainsSummary>(26);
                __builder2.AddComponentParameter(27, "OnDetailsClick",
                    EventCallback.Factory.Create<ReportSummaryDetails>(this, HandleDetailsClick));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(28, "\n\n                    \n                    ");
                __builder2.OpenComponent<OtherSummary>(29);
                __builder2.AddComponentParameter(30, "OnDetailsClick",
                    EventCallback.Factory.Create<ReportSummaryDetails>(this, HandleDetailsClick));
                // The component's own MissingCostBasis parameter is forwarded unchanged, so
                // OtherSummary receives whatever flag this summary was given.
                __builder2.AddComponentParameter(31, "MissingCostBasis", MissingCostBasis);
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(32, "\n                ");
                __builder2.OpenElement(33, "div");
                __builder2.OpenComponent<TaxableIncomeSummary>(34);
                __builder2.AddComponentParameter(35, "OnDetailsClick",
                    EventCallback.Factory.Create<ReportSummaryDetails>(this, HandleDetailsClick));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                // Returning here keeps the loaded content and the loader from ever being rendered
                // together.
                return;
            }

            __builder2.OpenElement(36, "div");
            __builder2.AddAttribute(37, "class", "flex flex-grow items-center justify-center pt-2 pb-5");
            __builder2.OpenComponent<VerticalLoader>(38);
            __builder2.CloseComponent();
            __builder2.CloseElement();
        });
        __builder.CloseComponent();
    }
}
