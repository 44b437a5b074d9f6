/*
 * Floating widget that lets a user ask for support of a new country. Two flags, _formVisible and
 * _formSubmitted, drive a three-step flow rendered by BuildRenderTree. A prompt button opens an
 * input form. Submitting a non-empty name normalises it and sends an analytics event. A
 * confirmation panel then shows until the close icon resets both flags. The input binds to a
 * single model instance, and the EditContext created in OnInitialized wraps that same instance.
 */
using System.Linq.Expressions;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Countries.RequestCountryIntegration;

public class RequestCountryIntegration : ComponentBase
{
    /// <summary>
    /// Created once in OnInitialized over _formModel. Because the input binds to that same
    /// instance, the model must be mutated rather than replaced afterwards, or the context would
    /// track a different object.
    /// </summary>
    private EditContext _context;
    private RequestCountryIntegrationForm _formModel = new();
    private bool _formVisible;
    private bool _formSubmitted;
    /// <summary>
    /// Example: with Class null, this yields the default fixed bottom-right position, the fade-in
    /// class, then self-end flex-col hidden md:flex. The widget is therefore hidden below the md
    /// breakpoint.
    /// </summary>
    private string WrapperClass => WrapperPositionClass + " " + ShowAnimationClass + " self-end flex-col hidden md:flex";
    /// <summary>
    /// A caller-supplied Class replaces the default positioning entirely rather than adding to it.
    /// </summary>
    private string WrapperPositionClass => Class ?? "fixed bottom-24 right-0 md:right-7";
    private string AddCountryWrapperClass => ItemsCenterClass + " " + ShowAnimationClass + " flex-col w-32 py-4 rounded border border-gray-200 bg-gray-100";
    private string SubmitCountryWrapperClass => ShowAnimationClass + " flex w-full sm:w-96 md:w-112 h-auto p-8 text-left rounded relative bg-white shadow-xl items-start";
    private string CountrySubmittedWrapperClass => ShowAnimationClass + " flex flex-col w-full sm:w-112 h-auto p-7 text-left rounded relative bg-white shadow-xl items-start";
    private string ShowAnimationClass => FadeInAnimation[AnimationDuration.Fast];
    
    [Inject] private IAnalytics Analytics { get; set; }
    /// <summary>
    /// True only for null or an empty string; it gates both the Submit button's Disabled state and
    /// HandleFormSubmit.
    /// </summary>
    private bool IsFormInvalid => _formModel.HasEmptyRequiredField();
    [Parameter] public string Class { get; set; }
    private const string ItemsCenterClass = "flex items-center justify-center";
    private const string HeaderIconClasses = "absolute top-0 right-0 pr-4 pt-4 cursor-pointer text-gray-700 hover:text-gray-950 transition-color duration-200";

    private void ResetFormVisibility()
    {
        _formVisible = false;
        _formSubmitted = false;
    }
    /// <summary>
    /// Clears the previous entry so a reopened form starts empty with Submit disabled. It sets the
    /// property instead of creating a new model, so _context keeps tracking the bound object.
    /// </summary>
    private void HandleCountryRequestClick()
    {
        _formModel.CountryName = string.Empty;
        _formVisible = true;
        _formSubmitted = false;
    }
    
    private void HandleFormClose() => ResetFormVisibility();

    /// <summary>
    /// Returns early on an empty name, so no event is sent and the form stays open.
    /// </summary>
    private void HandleFormSubmit()
    {
        if (IsFormInvalid)
        {
            return;
        }

        // Example: "  New Zealand " is trimmed to "New Zealand", lowered to "new zealand", then
        // each space becomes an underscore, giving "new_zealand". Two inner spaces would give two
        // underscores.
        var countryName = _formModel.CountryName
            .Trim()
            .ToLower()
            .Replace(" ", "_");
        
        Analytics.Track(new CountryIntegrationRequestedEvent
        {
            CountryName = countryName
        });
        
        // With _formVisible still true, this switches rendering to the confirmation branch.
        _formSubmitted = true;
    }

    protected override void OnInitialized()
    {
        // Replaces the field-initialiser instance so that the EditContext created next wraps the
        // exact model the input binds to.
        _formModel = new RequestCountryIntegrationForm();
        _context = new EditContext(_formModel);
        _formVisible = false;
        _formSubmitted = false;
        
        base.OnInitialized();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Close icon shared by the form and confirmation panels. Its click resets both flags,
        // which returns the widget to the prompt button.
        RenderFragment closeHeader = header =>
        {
            header.OpenElement(0, "div");
            header.AddAttribute(1, "class", HeaderIconClasses);
            header.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleFormClose));
            header.OpenComponent<Icon>(3);
            header.AddComponentParameter(4, "Type", IconType.Times);
            header.AddComponentParameter(5, "Size", (Size?)Size.Medium);
            header.CloseComponent();
            header.CloseElement();
        };

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", WrapperClass);

        // The flag combination chooses the panel. Both false shows the prompt, visible but not
        // submitted shows the form, and both true shows the confirmation. Any other combination
        // leaves the outer wrapper empty.
        if (!_formVisible && !_formSubmitted)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", AddCountryWrapperClass);
            builder.AddMarkupContent(10, "<div class=\"text-base text-gray-950 text-center\">Don’t see your country?</div>");
            builder.OpenComponent<Button>(11);
            builder.AddComponentParameter(12, "DisplayType", (DisplayType?)DisplayType.Gray);
            builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCountryRequestClick));
            builder.AddComponentParameter(14, "Class", "mt-2 -mb-2");
            builder.AddAttribute(15, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(16, "Request it here")));
            builder.CloseComponent();
            builder.CloseElement();
        }
        else if (_formVisible && !_formSubmitted)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", SubmitCountryWrapperClass);
            builder.AddContent(19, closeHeader);
            builder.OpenComponent<EditForm>(21);
            builder.AddComponentParameter(22, "EditContext", _context);
            builder.AddAttribute(23, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.AddMarkupContent(24, "<div class=\"text-xl font-semibold text-gray-950 mb-5.5\">Request country</div>");
                form.AddMarkupContent(25, "<div class=\"text-lg font-regular text-gray-700\">Our integrations team is constantly building support for new countries. Which country do you want us to integrate with next?</div>");
                form.OpenElement(26, "div");
                form.AddAttribute(27, "class", "pt-5.5 flex");
                form.OpenComponent<Input>(28);
                form.AddComponentParameter(29, "Placeholder", "Country name...");
                form.AddComponentParameter(30, "OuterClass", "w-full mr-4");
                form.AddComponentParameter(31, "Value", _formModel.CountryName);
                form.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _formModel.CountryName = value; }));
                // Gives the EditContext a field identifier for CountryName, which bound inputs
                // need for validation state.
                form.AddComponentParameter(33, "ValueExpression", (Expression<Func<string>>)(() => _formModel.CountryName));
                form.CloseComponent();
                form.OpenComponent<Button>(35);
                // Evaluated on each render. Because the callbacks are created with this as
                // receiver, the component re-renders after a value change and the disabled state
                // is recomputed.
                form.AddComponentParameter(36, "Disabled", IsFormInvalid);
                form.AddComponentParameter(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleFormSubmit));
                form.AddAttribute(38, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(39, "Submit")));
                form.CloseComponent();
                form.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
        else if (_formVisible && _formSubmitted)
        {
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", CountrySubmittedWrapperClass);
            builder.AddContent(42, closeHeader);
            builder.AddMarkupContent(44, "<div class=\"text-xl font-semibold text-gray-950 mb-4\">Your request was successfully submitted!</div>");
            builder.AddMarkupContent(45, "<div class=\"flex items-start text-lg font-regular text-gray-800\">Integration request has been sent to the team.</div>");
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Model holding the single form field; HasEmptyRequiredField is the only validity rule the
    /// component applies.
    /// </summary>
    public class RequestCountryIntegrationForm
    {
        public string CountryName { get; set; }

        public bool HasEmptyRequiredField() => string.IsNullOrEmpty(CountryName);
    }
}
