/*
 * Renders the start-date filter form shown inside the automatic-import modal and produces the
 * model that modal turns into a result. OnInitialized seeds AutomaticFilterFormModel from the
 * Context parameter and wraps it in an EditContext. BuildRenderTree binds a date input to the
 * model's StartingAfterValue string, and AutomaticFilterFormModelValidator supplies the rules. The
 * Continue button sits outside the EditForm, so it never triggers a form submit. Its click
 * validates by hand and passes the model to OnSubmit only when every rule passes.
 */
using Blazored.FluentValidation;

using DorvoVan.Messaging.TransactionsService.Features.Import.Automatic.Filter;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Common.Enums;
using System.Globalization;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Common.Inputs;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Automatic.Filter;

/// <summary>
/// _form and _context are null until OnInitialized runs, so every render and handler depends on it
/// having run first.
/// </summary>
public class AutomaticFilterForm : StatefulComponent
{
    [Inject]
    public IStateLoader<IndividualState> IndividualState { get; set; } = null!;

    [Parameter]
    public Context Param { get; set; } = null!;

    [Parameter]
    public EventCallback<AutomaticFilterFormModel> OnSubmit { get; set; }

    private EditContext _context = null!;
    private AutomaticFilterFormModel _form = null!;

    /// <summary>
    /// Runs full validation each time it is read, so the button's Disabled state reflects the
    /// model's current value on every render.
    /// </summary>
    private bool IsValid => _context.Validate();

    private DateTimeFormatInfo DateTimeFormatInfo => IndividualState.Value.CultureInfo.DateTimeFormat;

    private void HandleFormSubmit()
    {
        // Only a model that passes the validator reaches the parent, which is what lets the modal
        // call long.Parse on StartingAfterValue without a guard.
        if (_context.Validate())
        {
            OnSubmit.InvokeAsync(_form);
        }
    }

    protected override void OnInitialized()
    {
        // The EditContext has to wrap the same instance the input writes to, or validation would
        // check stale values.
        _form = new(Param);
        _context = new EditContext(_form);
        base.OnInitialized();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "EditContext", _context);
        // The EditContext argument of the child fragment is ignored, because the fragment reads
        // the _form field directly.
        builder.AddAttribute(2, "ChildContent", (RenderFragment<EditContext>)(_ => form =>
        {
            // Hooks FluentValidation into the cascaded EditContext, so Validate() runs the model's
            // AbstractValidator rules.
            form.OpenComponent<FluentValidationValidator>(3);
            form.CloseComponent();

            // One expression is reused for For and ValueExpression, so validation messages and the
            // field identifier point at the same property.
            Expression<Func<string>> startingAfterExpression = () => _form.StartingAfterValue;

            form.OpenComponent<DateTimeInput<string>>(5);
            form.AddComponentParameter(6, "For", startingAfterExpression);
            form.AddComponentParameter(7, "Label", "Start date");
            form.AddComponentParameter(8, "Placeholder", "Select a date");
            form.AddComponentParameter(9, "EnableTimeInput", false);
            form.AddComponentParameter(10, "DateTimeFormatInfo", DateTimeFormatInfo);
            // The bound string is treated as a Unix timestamp, the same form the model builds and
            // the validator parses.
            form.AddComponentParameter(11, "UseUnixTimestamp", true);
            form.AddComponentParameter(12, "Value", _form.StartingAfterValue);
            // Writing back into _form keeps the EditContext model current for the next IsValid
            // read.
            form.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _form.StartingAfterValue = value));
            form.AddComponentParameter(14, "ValueExpression", startingAfterExpression);
            form.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "mx-auto pt-6");
        builder.OpenComponent<Button>(18);
        builder.AddComponentParameter(19, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(20, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleFormSubmit));
        builder.AddComponentParameter(22, "Disabled", !IsValid);
        builder.AddAttribute(23, "ChildContent", (RenderFragment)(content => content.AddContent(24, "Continue")));
        builder.CloseComponent();
        builder.CloseElement();
    }
}

/// <summary>
/// Holds the start as a string because the date input binds a string, while EndingOn is fixed from
/// the context and cannot be edited.
/// </summary>
public class AutomaticFilterFormModel
{
    public AutomaticFilterFormModel(Context context)
    {
        EndingOn = DateTimeOffset.FromUnixTimeMilliseconds(context.CurrentInstant);
        // The start falls back in order: the latest platform-account timestamp, then the previous
        // import time, then the current instant. For example, with no account timestamp and
        // PreviousImportCreatedAt 1700000000000, the field starts as "1700000000000".
        var startingAfterValue = context.LatestTimestampOnPlatformAccount ?? context.PreviousImportCreatedAt ?? context.CurrentInstant;
        StartingAfterValue = startingAfterValue.ToString();
    }

    public string StartingAfterValue { get; set; }
    public DateTimeOffset EndingOn { get; }
}

public class AutomaticFilterFormModelValidator : AbstractValidator<AutomaticFilterFormModel>
{
    public AutomaticFilterFormModelValidator()
    {
        // The value must parse as a long millisecond count whose instant differs from
        // default(DateTimeOffset). For example, "1700000000000" passes, while "abc" fails at
        // TryParse.
        RuleFor(o => o.StartingAfterValue)
            .NotNull()
            .NotEmpty()
            .Must((o) => long.TryParse(o, out var startingAfter) && DateTimeOffset.FromUnixTimeMilliseconds(startingAfter) != default);

        // EndingOn comes from CurrentInstant, so these rules fail only when that instant maps to
        // the default DateTimeOffset.
        RuleFor(o => o.EndingOn)
            .NotEmpty()
            .NotEqual(default(DateTimeOffset));
    }
}
