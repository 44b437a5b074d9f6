/*
 * Renders the Date Range filter section: a header and a range-only date input without time entry.
 * Dates are formatted with the culture held in the individual state and are limited to the shared
 * minimum and maximum transaction dates. The range comes in through DateRange and changes go out
 * through OnSelectedRangeChanged. The component stores no copy, so the input reflects a new range
 * only once the parent passes it back. Placement and TopOffsetClass go unchanged to the input to
 * position its popup.
 */
using DorvoVan.UI.Common.Constants;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Models;
using Microsoft.AspNetCore.Components.Forms;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Forms.Mapping;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.SignalR.Client;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Text.Encodings.Web;
using System.Text.Unicode;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

public class DateTimeFilter : DorvoVan.UI.Blazor.Client.Web.Common.Components.StatefulComponent
{
    /// <summary>
    /// Read during every render through DateTimeFormatInfo; no loading check is made before its
    /// Value is used.
    /// </summary>
    [Inject] public IStateLoader<IndividualState> IndividualState { get; set; }

    /// <summary>
    /// Computed on each access, so a culture change in the state takes effect at the next render.
    /// </summary>
    private DateTimeFormatInfo DateTimeFormatInfo => IndividualState.Value.CultureInfo.DateTimeFormat;

    /// <summary>
    /// Kept as one instance so EditForm does not rebuild its EditContext between renders.
    /// </summary>
    private FormModel _formModel { get; set; } = new FormModel();

    [Parameter]
    public DateRange DateRange { get; set; }

    [Parameter]
    public EventCallback<DateRange> OnSelectedRangeChanged { get; set; }

    /// <summary>
    /// Defaults to TopLeft when the parent does not set a position.
    /// </summary>
    [Parameter]
    public Placement Placement { get; set; } = Placement.TopLeft;

    [Parameter]
    public string TopOffsetClass { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "px-8 py-5 border-b border-gray-200");

        builder.OpenComponent<FilterHeader>(2);
        builder.AddComponentParameter(3, "Text", "Date Range");
        builder.CloseComponent();

        builder.OpenComponent<EditForm>(4);
        builder.AddComponentParameter(5, "Model", _formModel);
        builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
        {
            formBuilder.OpenComponent<DateTimeInput<DateRange>>(7);
            formBuilder.AddComponentParameter(8, "Value", DateRange);
            // Tells the input which property it is bound to, which form components use to identify
            // the field.
            formBuilder.AddComponentParameter(9, "ValueExpression", (Expression<Func<DateRange>>)(() => DateRange));
            // The parent's callback receives the picked range directly; DateRange itself is not
            // set here.
            formBuilder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<DateRange>(this, OnSelectedRangeChanged));
            formBuilder.AddComponentParameter(11, "IsRange", true);
            formBuilder.AddComponentParameter(12, "Placeholder", "Select a date range");
            formBuilder.AddComponentParameter(13, "DateTimeFormatInfo", DateTimeFormatInfo);
            // Only dates can be picked; the time parts of the range are not entered here.
            formBuilder.AddComponentParameter(14, "EnableTimeInput", false);
            formBuilder.AddComponentParameter(15, "Placement", Placement);
            formBuilder.AddComponentParameter(16, "Label", string.Empty);
            formBuilder.AddComponentParameter(17, "TopOffsetClass", TopOffsetClass);
            // The selectable window comes from shared constants rather than from the parent.
            formBuilder.AddComponentParameter(18, "MinDate", global::DorvoVan.UI.Common.Constants.Constants.Dates.MinimumTransactionDate);
            formBuilder.AddComponentParameter(19, "MaxDate", global::DorvoVan.UI.Common.Constants.Constants.Dates.MaximumTransactionDate);
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    public class FormModel
    { }
}
