/*
 * Renders a card with a three-column table of tax activity per year (tax year, gains, income) plus
 * a link button to the reports page. BuildRenderTree reads the portfolio's loading status and
 * values and hands them to a generic Table component. It also passes RenderHeader, RenderRow and
 * RenderLoadingRow as render fragments for the header, each item and the placeholder rows. Amounts
 * are formatted with the culture from individual state, and gains are colored and signed according
 * to their sign. Clicking a row dispatches a report-options load request for that row's year, then
 * navigates to the reports page.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Transactions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Table;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Portfolio.Models;
using DorvoVan.UI.State.Features.Individual.Portfolio.Store;
using DorvoVan.UI.State.Features.Individual.Report.Actions.Load.LoadReportOptions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Portfolio.Components.TaxActivityTable;
public class TaxActivityTable : StatefulComponent
{
    /// <summary>
    /// Both state loaders are read through Value on every render. IndividualState supplies the
    /// culture for currency formatting and the individual id for the report request.
    /// </summary>
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
    [Inject] public required IStateLoader<PortfolioState> PortfolioState { get; set; }
    [Inject] public required NavigationManager NavigationManager { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    /// <summary>
    /// Extra CSS classes appended to the outer container. When this is null, ContainerClasses ends
    /// with a trailing space and nothing after it.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    private const string TableHeaderBaseClass = "text-gray-900 font-medium capitalize";

    private const string TableYearBaseClass = "text-left pl-6";
    private const string TableGainBaseClass = "text-right";
    private const string TableIncomeBaseClass = "text-right pr-6";

    /// <summary>
    /// Header and row classes share one alignment base per column so headers line up with their
    /// cells: the year column gets pl-6 and the income column pr-6 in both.
    /// </summary>
    private const string TableHeaderYearClasses = TableYearBaseClass + " " + TableHeaderBaseClass;
    private const string TableHeaderGainClasses = TableGainBaseClass + " " + TableHeaderBaseClass;
    private const string TableHeaderIncomeClasses = TableIncomeBaseClass + " " + TableHeaderBaseClass;

    private const string TableRowYearClasses = TableYearBaseClass + " text-gray-950 font-medium";
    private const string TableRowGainClasses = TableGainBaseClass + " font-medium";
    private const string TableRowIncomeClasses = TableIncomeBaseClass + " text-gray-950 font-medium";

    /// <summary>
    /// Only strictly positive values get an explicit plus. For example, 12.5 gives "+", while 0 and
    /// -3 give "".
    /// </summary>
    private static string GetNumeralSign(double value)
    {
        return value > 0 ? "+" : "";
    }

    /// <summary>
    /// Magnitudes above 999 drop the decimals. For example, 1500 and -1000 give 0, while 999 and
    /// -999 give 2.
    /// </summary>
    private static int GetNumberOfDecimals(double value)
    {
        return value is > 999 or < -999 ? 0 : 2;
    }

    /// <summary>
    /// When the row requires purchase, ToTeaseLocalCurrency is used and the decimal rule is
    /// skipped. Otherwise ToLocalCurrency takes its decimal count from GetNumberOfDecimals.
    /// </summary>
    private string GetLocalCurrency(double value, bool requiresPurchase)
    {
        return requiresPurchase
            ? value.ToTeaseLocalCurrency(IndividualState.Value.CultureInfo)
            : value.ToLocalCurrency(IndividualState.Value.CultureInfo, GetNumberOfDecimals(value));
    }

    /// <summary>
    /// A non-purchase gain of 1500 becomes "+" followed by the amount formatted with zero decimals.
    /// </summary>
    private string GetTableRowGainValue(double value, bool requiresPurchase)
    {
        return GetNumeralSign(value) + GetLocalCurrency(value, requiresPurchase);
    }

    /// <summary>
    /// Sends the clicked row's Year as PreferredYear together with the current individual id, then
    /// goes to the same route the See Taxes button links to. The button only navigates and
    /// dispatches nothing.
    /// </summary>
    private void SelectTaxReport(TaxActivityValue value)
    {
        Dispatcher.Dispatch(new LoadReportOptionsRequestAction(IndividualState.Value.IndividualId)
        {
            PreferredYear = value.Year
        });
        NavigationManager.NavigateTo("/individual/reports");
    }

    private string ContainerClasses => "max-h-100 h-fit bg-white border rounded " + Class;

    /// <summary>
    /// Null and zero both fall to the discard arm, so they get no color class.
    /// </summary>
    private string? SectionBodyContentValueColorClass(double? value)
    {
        return value switch
        {
            > 0 => "text-success-300",
            < 0 => "text-danger-300",
            _ => null
        };
    }

    /// <summary>
    /// With no color class the result starts with a space. For example, 0 gives " text-right
    /// font-medium" and -5 gives "text-danger-300 text-right font-medium".
    /// </summary>
    private string? GetTableRowGainClasses(double? value)
    {
        return SectionBodyContentValueColorClass(value) + " " + TableRowGainClasses;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var portfolio = PortfolioState.Value;
        // Any loading value other than Loaded counts as not loaded.
        var isLoaded = portfolio.TaxActivityLoadingValue == LoadingValue.Loaded;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", ContainerClasses);
        builder.AddMarkupContent(2, "<div class=\"text-xl text-gray-950 font-medium capitalize px-6 pt-6 pb-4\">\n        See Your Tax Activity\n    </div>\n    ");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "overflow-y-hidden");

        // The fragment methods continue this sequence numbering: the header uses 13–23, rows 25–35
        // and placeholders 37–58, and the rest resumes at 59. Each frame position therefore keeps
        // a unique, stable number for render diffing.
        builder.OpenComponent<Table<TaxActivityValue>>(5);
        builder.AddComponentParameter(6, "Items", portfolio.TaxActivityValues);
        builder.AddComponentParameter(7, "BodyRowClass", "border-t-0 h-12");
        builder.AddComponentParameter(8, "HeaderClass", "h-12");
        builder.AddComponentParameter(9, "FirstPagePlaceholderCount", 5);
        builder.AddComponentParameter(10, "ItemsLoaded", isLoaded);
        builder.AddComponentParameter(11, "OnItemClicked", (EventCallback<TaxActivityValue>?)EventCallback.Factory.Create<TaxActivityValue>(this, SelectTaxReport));
        builder.AddComponentParameter(12, "Header", (RenderFragment)RenderHeader);
        // Wraps RenderRow as a RenderFragment<TaxActivityValue> so the table can build the cells
        // for each item it renders.
        builder.AddComponentParameter(24, "RowTemplate", (RenderFragment<TaxActivityValue>)(item => rowBuilder => RenderRow(rowBuilder, item)));
        builder.AddComponentParameter(36, "Placeholder", (RenderFragment)RenderLoadingRow);
        builder.CloseComponent();

        // The empty-state message appears only after loading has finished and the list has no
        // entries, so it never shows while ItemsLoaded is false.
        if (isLoaded && !portfolio.TaxActivityValues.Any())
        {
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "mt-4");
            builder.OpenComponent<EmptyState>(61);
            builder.AddComponentParameter(62, "Message", "No reports found");
            builder.CloseComponent();
            builder.CloseElement();
        }

        // Closes the overflow-y-hidden wrapper opened for the table.
        builder.CloseElement();
        builder.AddMarkupContent(63, "\n    ");

        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "class", "ml-2 pt-2 pb-2.5");
        builder.OpenComponent<Button>(66);
        builder.AddComponentParameter(67, "DisplayType", (DisplayType?)DisplayType.Link);
        builder.AddComponentParameter(68, "SuffixIcon", (IconType?)IconType.ArrowRight);
        builder.AddComponentParameter(69, "Link", "/individual/reports");
        builder.AddComponentParameter(70, "Target", Target.Self);
        // The button label is supplied as a ChildContent fragment rather than as a plain string
        // parameter.
        builder.AddAttribute(71, "ChildContent", (RenderFragment)(contentBuilder =>
            contentBuilder.AddMarkupContent(72, "\n            See Taxes\n        ")));
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the outer container div whose classes come from ContainerClasses.
        builder.CloseElement();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(13, "th");
        builder.AddAttribute(14, "class", TableHeaderYearClasses);
        builder.AddContent(15, "Tax Year");
        builder.CloseElement();
        builder.AddMarkupContent(16, "\n                ");
        builder.OpenElement(17, "th");
        builder.AddAttribute(18, "class", TableHeaderGainClasses);
        builder.AddContent(19, "Gains");
        builder.CloseElement();
        builder.AddMarkupContent(20, "\n                ");
        builder.OpenElement(21, "th");
        builder.AddAttribute(22, "class", TableHeaderIncomeClasses);
        builder.AddContent(23, "Income");
        builder.CloseElement();
    }

    private void RenderRow(RenderTreeBuilder builder, TaxActivityValue item)
    {
        builder.OpenElement(25, "td");
        builder.AddAttribute(26, "class", TableRowYearClasses);
        builder.AddContent(27, item.Year);
        builder.CloseElement();
        builder.AddMarkupContent(28, "\n                ");
        builder.OpenElement(29, "td");
        builder.AddAttribute(30, "class", GetTableRowGainClasses(item.Gains));
        builder.AddContent(31, GetTableRowGainValue(item.Gains, item.RequiresPurchase));
        builder.CloseElement();
        builder.AddMarkupContent(32, "\n                ");
        builder.OpenElement(33, "td");
        builder.AddAttribute(34, "class", TableRowIncomeClasses);
        builder.AddContent(35, GetLocalCurrency(item.Income, item.RequiresPurchase));
        builder.CloseElement();
    }

    /// <summary>
    /// Builds three skeleton cells that mirror the header columns. The first is offset with ml-6 to
    /// match the year column's pl-6. The other two sit right-aligned in flex containers, and the
    /// last adds pr-6 to match the income column.
    /// </summary>
    private void RenderLoadingRow(RenderTreeBuilder builder)
    {
        builder.OpenElement(37, "td");
        builder.OpenComponent<Skeleton>(38);
        builder.AddComponentParameter(39, "Class", "ml-6");
        builder.AddComponentParameter(40, "SkeletonType", SkeletonType.Rectangle);
        builder.AddComponentParameter(41, "Height", "h-4");
        builder.AddComponentParameter(42, "Width", "w-10");
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(43, "\n                ");

        builder.OpenElement(44, "td");
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "flex justify-end");
        builder.OpenComponent<Skeleton>(47);
        builder.AddComponentParameter(48, "SkeletonType", SkeletonType.Rectangle);
        builder.AddComponentParameter(49, "Height", "h-4");
        builder.AddComponentParameter(50, "Width", "w-10");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(51, "\n                ");

        builder.OpenElement(52, "td");
        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "flex justify-end pr-6");
        builder.OpenComponent<Skeleton>(55);
        builder.AddComponentParameter(56, "SkeletonType", SkeletonType.Rectangle);
        builder.AddComponentParameter(57, "Height", "h-4");
        builder.AddComponentParameter(58, "Width", "w-10");
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
    }
}
