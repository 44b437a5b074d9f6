/*
 * Header for the details pane that renders a title, a subtitle, filters and a close callback, and
 * colours the subtitle by the sign of SummaryValue.
 */
using DorvoVan.Numerics;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.ContentPane.ReportSummary.Details;

public partial class ReportSummaryDetailsHeader : ComponentBase
{
    [Parameter]
    public string Title { get; set; }

    [Parameter]
    public string Subtitle { get; set; }

    [Parameter]
    public RenderFragment Filters { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> OnCloseClick { get; set; }

    [Parameter]
    public BigDecimal? SummaryValue { get; set; }

    private string HeaderSubtitleClass => $"font-medium {ContentValueColorClass}";
    /// <summary>
    /// Positive values get the success colour and negative ones the danger colour; zero or null
    /// falls to gray, since lifted comparisons with null are false.
    /// </summary>
    private string ContentValueColorClass => SummaryValue switch
    {
        var value when value > BigDecimal.Zero => "text-success-300",
        var value when value < BigDecimal.Zero => "text-danger-300",
        _ => "text-gray-800"
    };
}
