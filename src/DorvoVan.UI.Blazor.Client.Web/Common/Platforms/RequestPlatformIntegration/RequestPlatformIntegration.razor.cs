/*
 * Renders a request-a-platform widget as one of three views, chosen by the flags _formVisible and
 * _formSubmitted: a prompt with a "Request it here" button, a form asking for a platform name, and
 * a confirmation message. The click and close handlers only flip these flags and reset the model.
 * BuildRenderTree picks the view from the flags on each render. On submit, the typed name is
 * normalised and sent as a PlatformIntegrationRequestedEvent through the injected IAnalytics. The
 * form's input writes into _formModel, which is also the model behind _context, so the two must
 * stay the same instance.
 */
using System;
using System.Linq.Expressions;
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
using static DorvoVan.UI.Blazor.Components.Common.Attributes;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Platforms.RequestPlatformIntegration;

public class RequestPlatformIntegration : ComponentBase
{
    /// <summary>
    /// Form model for the single text field; it is bound through the EditContext created in
    /// OnInitialized.
    /// </summary>
    public class RequestPlatformIntegrationForm
    {
        public string PlatformName { get; set; }

        /// <summary>
        /// True for null or "", so the submit button stays disabled and HandleFormSubmit returns
        /// early; whitespace such as "  " is not treated as empty here.
        /// </summary>
        public bool HasEmptyRequiredField()
        {
            return string.IsNullOrEmpty(PlatformName);
        }
    }

    [Inject]
    private IAnalytics Analytics { get; set; }

    private RequestPlatformIntegrationForm _formModel = new();
    private EditContext _context;

    private bool _formVisible;
    private bool _formSubmitted;

    /// <summary>
    /// Recomputed on every render, so the submit button's Disabled state follows each keystroke
    /// delivered through ValueChanged.
    /// </summary>
    private bool IsFormInvalid => _formModel.HasEmptyRequiredField();

    [Parameter]
    public string Class { get; set; }

    private const string ItemsCenterClass = "flex items-center justify-center";
    private const string HeaderIconClasses = "absolute top-0 right-0 pr-4 pt-4 cursor-pointer text-gray-700 hover:text-gray-950 transition-color duration-200";

    private void ResetFormVisibility()
    {
        _formVisible = false;
        _formSubmitted = false;
    }

    /// <summary>
    /// Clears the name on the existing model instead of replacing it, so _context keeps tracking
    /// the same object the input writes to.
    /// </summary>
    private void HandlePlatformRequestClick()
    {
        _formModel.PlatformName = string.Empty;
        _formVisible = true;
        _formSubmitted = false;
    }

    private void HandleFormClose()
    {
        ResetFormVisibility();
    }

    /// <summary>
    /// The guard repeats the button's Disabled check. Normalisation example: "  Hyper Liquid " is
    /// trimmed to "Hyper Liquid", lowered to "hyper liquid" and becomes "hyper_liquid". Setting
    /// _formSubmitted while _formVisible stays true selects the confirmation view.
    /// </summary>
    private void HandleFormSubmit()
    {
        if (IsFormInvalid) return;
        var refinedPlatformName = _formModel.PlatformName.Trim().ToLower().Replace(" ", "_");
        Analytics.Track(new PlatformIntegrationRequestedEvent{PlatformName = refinedPlatformName});
        _formSubmitted = true;
    }

    protected override void OnInitialized()
    {
        // The model must be created before the EditContext that wraps it; _context has no
        // initializer, so rendering the form needs this to have run.
        _formModel = new RequestPlatformIntegrationForm();
        _context = new EditContext(_formModel);
        _formVisible = false;
        _formSubmitted = false;
        base.OnInitialized();
    }

    private string WrapperClass => $"{WrapperPositionClass} {ShowAnimationClass} self-end flex-col hidden md:flex";

    /// <summary>
    /// A non-null Class replaces the default fixed positioning entirely rather than being appended
    /// to it.
    /// </summary>
    private string WrapperPositionClass => Class ?? "fixed bottom-24 right-0 md:right-7";

    private string AddPlatformWrapperClass => $"{ItemsCenterClass} {ShowAnimationClass} flex-col w-32 py-4 rounded border border-gray-200 bg-gray-100";

    private string SubmitPlatformWrapperClass => $"{ShowAnimationClass} flex w-full sm:w-96 md:w-112 h-auto p-8 text-left rounded relative bg-white shadow-xl items-start";

    private string PlatformSubmittedWrapperClass => $"{ShowAnimationClass} flex flex-col w-full sm:w-112 h-auto p-7 text-left rounded relative bg-white shadow-xl items-start";

    private string ShowAnimationClass => FadeInAnimation[AnimationDuration.Ms300];

    /// <summary>
    /// Shared by the form and confirmation views. Its sequence numbers restart at 0 because it is
    /// emitted as its own fragment. Clicking it returns to the prompt view, including after a
    /// submission.
    /// </summary>
    private void RenderCloseIcon(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", HeaderIconClasses);
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleFormClose));
        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(3);
        builder.AddComponentParameter(4, "Type", IconType.Close);
        builder.AddComponentParameter(5, "Size", (Size?)Size.S);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Sequence numbers are hand-assigned and never reused across branches (2–10, 11–16, 17–21), so
    /// the diff treats each view as distinct frames. New frames should take unused numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);

        if (!_formVisible && !_formSubmitted)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", AddPlatformWrapperClass);
            builder.AddMarkupContent(4, "<div class=\"text-base text-gray-950 text-center\">Don’t see your platform?</div>");
            builder.OpenComponent<Button>(5);
            builder.AddComponentParameter(6, "DisplayType", (DisplayType?)DisplayType.Tertiary);
            builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandlePlatformRequestClick));
            builder.AddComponentParameter(8, "Class", "mt-2 -mb-2");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "Request it here")));
            builder.CloseComponent();
            builder.CloseElement();
        }
        else if (_formVisible && !_formSubmitted)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", SubmitPlatformWrapperClass);
            builder.AddContent(13, (RenderFragment)RenderCloseIcon);
            builder.OpenComponent<EditForm>(14);
            builder.AddComponentParameter(15, "EditContext", _context);
            // The EditContext argument is ignored because the form reads _formModel and _context
            // directly.
            builder.AddAttribute(16, "ChildContent", (RenderFragment<EditContext>)(_ => RenderRequestForm));
            builder.CloseComponent();
            builder.CloseElement();
        }
        else if (_formVisible && _formSubmitted)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", PlatformSubmittedWrapperClass);
            builder.AddContent(19, (RenderFragment)RenderCloseIcon);
            builder.AddMarkupContent(20, "<div class=\"text-xl font-semibold text-gray-950 mb-4\">Your request was successfully submitted!</div>");
            builder.AddMarkupContent(21, "<div class=\"flex items-start text-lg font-regular text-gray-800\">Integration request has been sent to the team.</div>");
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Value, ValueChanged and ValueExpression form the usual two-way binding triple.
    /// ValueExpression identifies the bound field of _formModel for the Input component.
    /// </summary>
    private void RenderRequestForm(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"text-xl font-semibold text-gray-950 mb-5.5\">Request platform</div>");
        builder.AddMarkupContent(1, "<div class=\"text-lg font-regular text-gray-700\">Our integrations team is constantly building support for new wallets, blockchains, and exchanges. Which platform do you want us to integrate with next?</div>");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "pt-5.5 flex");
        builder.OpenComponent<Input>(4);
        builder.AddComponentParameter(5, "Placeholder", "Platform name...");
        builder.AddComponentParameter(6, "OuterClass", "w-full mr-4");
        builder.AddComponentParameter(7, "Value", _formModel.PlatformName);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _formModel.PlatformName = value));
        builder.AddComponentParameter(9, "ValueExpression", (Expression<Func<string>>)(() => _formModel.PlatformName));
        builder.CloseComponent();
        builder.OpenComponent<Button>(10);
        builder.AddComponentParameter(11, "Disabled", IsFormInvalid);
        builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleFormSubmit));
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(content => content.AddContent(14, "Submit")));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
