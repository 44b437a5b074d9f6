/*
 * Renders the onboarding step that links a Voyager account, and hands the entered phone digits and
 * ZIP code to the parent through OnImport. Email verification gates the flow: while the claims in
 * UserState show an unverified email, the step shows a resend prompt, hides the phone and ZIP
 * inputs and disables Import. LinkAccount asks for Voyager consent if it is not yet recorded, then
 * trims and validates the form model through the EditContext built once in OnInitialized, and
 * raises OnImport only when validation passes. Fluxor state decides what is visible, including
 * loaders, the error panel and whether the resend link shows. Button clicks dispatch actions or
 * invoke callbacks and do not change that state directly.
 */
using Blazored.FluentValidation;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.VoyagerConsent;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ResendEmailVerification;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.CloseErrorMessage;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using System.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

/// <summary>
/// A hand-written render tree, so every sequence number is fixed per source position; the gaps and
/// the separate numbers in each branch let Blazor's diff match elements correctly across renders.
/// </summary>
public class LinkVoyagerAccount : StatefulComponent
{
    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IStateLoader<UserState> UserState { get; set; }

    [Inject]
    public required IUserIdentityResolver UserIdentityResolver { get; set; }

    [Inject]
    public required IState<VoyagerOnboardingState> VoyagerOnboardingState { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [Inject]
    public required IState<OnboardingState> OnboardingState { get; set; }

    [Inject]
    public required NavigationManager NavigationManager { get; set; }

    [Inject]
    public required IAppConfig AppConfig { get; set; }

    [Inject]
    public required IModalService ModalService { get; set; }

    /// <summary>
    /// Optional; the skip button is rendered only when this is set.
    /// </summary>
    [Parameter]
    public Action? OnSkip { get; set; }

    /// <summary>
    /// Receives the trimmed, validated values as a tuple; whoever handles it performs the import.
    /// </summary>
    [Parameter]
    public required EventCallback<(string Last4, string ZipCode)> OnImport { get; set; }

    /// <summary>
    /// Appended to NavigationManager.BaseUri to form the page the user returns to after verifying
    /// the email.
    /// </summary>
    [Parameter]
    public string EmailVerificationRedirectRoute { get; set; }

    /// <summary>
    /// Read from the user's claims on every access; in this file it is only read once, in
    /// OnInitialized, to seed the form model.
    /// </summary>
    private string EmailAddress => UserIdentityResolver.GetEmail(UserState.Value.Claims);

    /// <summary>
    /// Drives every verification-dependent branch: the resend prompt, the phone/ZIP inputs, the
    /// disclaimer, the tooltip and the Import button state.
    /// </summary>
    private bool HasVerifiedEmail => UserIdentityResolver.HasVerifiedEmail(UserState.Value.Claims);

    private bool ImportButtonDisabled => !HasVerifiedEmail;

    /// <summary>
    /// Plain concatenation: with base B and route R the result is B followed by R. BaseUri ends
    /// with a slash, so R should not start with one, and a null route yields just B.
    /// </summary>
    private string EmailVerificationRedirectUrl => NavigationManager.BaseUri + EmailVerificationRedirectRoute;

    /// <summary>
    /// The same instance backs both the inputs and _context, so edits made through the inputs are
    /// what LinkAccount trims and validates.
    /// </summary>
    private LinkVoyagerAccountFormModel _model;

    private EditContext _context;

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // The email is copied from the claims once; a later change to the claims does not update
        // this model.
        _model = new LinkVoyagerAccountFormModel
        {
            EmailAddress = EmailAddress,
        };
        // Built here rather than per render so validation messages and field state persist between
        // renders.
        _context = new EditContext(_model);
    }

    private void SkipAccountLinking()
    {
        Dispatcher.Dispatch(new OnboardingToNextStepAction());
    }

    /// <summary>
    /// Order matters: consent first, then trimming, then validation, so the validator and the
    /// OnImport handler both see trimmed values.
    /// </summary>
    private async Task LinkAccount()
    {
        // Consent is asked only while the Voyager state says the terms are unapproved; once
        // approved, the modal is skipped.
        if (!VoyagerOnboardingState.Value.HasApprovedTermsAndConditions)
        {
            bool accepted = await ModalService.Show<VoyagerConsentModal, VoyagerConsentModal.Parameters, bool>(new(), VoyagerConsentModal.DefaultOptions);
            // A false result from the modal ends the attempt before the model is touched.
            if (!accepted) return;
        }

        _model.SubmitInProgress = true;

        _model.Last4 = _model.Last4.Trim();
        _model.ZipCode = _model.ZipCode.Trim();

        // Runs the FluentValidation validator attached in BuildFormContent against the trimmed
        // values; failures show next to the inputs bound through For/ValueExpression.
        bool isValid = _context.Validate();
        if (!isValid)
        {
            // Resets the in-progress flag on a validation failure so the user can correct the
            // values and submit again.
            _model.SubmitInProgress = false;
            return;
        }

        await OnImport.InvokeAsync((_model.Last4, _model.ZipCode));
    }

    /// <summary>
    /// The redirect goes through the app's login endpoint, with the return page URL-encoded as a
    /// query value: for base B and route R it is B + "bff/login?returnUrl=" + UrlEncode(B + R).
    /// </summary>
    private async Task SendVerificationEmail()
    {
        ResendEmailVerificationActionRequest action = new ResendEmailVerificationActionRequest
        {
            RedirectUrl = NavigationManager.BaseUri + "bff/login?returnUrl=" + HttpUtility.UrlEncode(EmailVerificationRedirectUrl),
            Result = new()
        };
        Dispatcher.Dispatch(action);
        // The action carries its own Result, which is awaited after dispatch; only a true outcome
        // shows the success snackbar, and a false one shows nothing.
        if (await action.Result.Task)
        {
            OnSendVerificationEmailSuccess();
        }
    }

    private void OnSendVerificationEmailSuccess()
    {
        SnackbarService.Add("Email sent! Please check your inbox.", DisplayType.Success, true, false);
    }

    private void CloseErrorMessage()
    {
        Dispatcher.Dispatch(new CloseErrorMessageAction());
    }

    private string ErrorMessageClasses => $"fixed bottom-24 right-0 sm:right-6 p-5 bg-warning-100 w-full sm:w-112 rounded shadow-lg transition-opacity {ErrorMessageVisibilityClasses}";

    /// <summary>
    /// Hidden with opacity instead of being removed, so the transition-opacity class on the panel
    /// can fade it. pointer-events-none stops clicks landing on the invisible close icon.
    /// </summary>
    private string ErrorMessageVisibilityClasses
    {
        get
        {
            if (!VoyagerOnboardingState.Value.ShowErrorMessage)
                return "opacity-0 pointer-events-none";
            return "opacity-100";
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full h-full px-8 py-6 flex flex-col overflow-x-hidden");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mx-auto my-auto flex-initial");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "mb-3 md:mb-10 max-w-md text-center");
        builder.AddMarkupContent(6, "<img class=\"mx-auto mb-6\" src=\"/assets/individual/onboarding/link_with_voyager.svg\" alt=\"Onboarding Email Confirmation\">");
        builder.OpenElement(7, "h1");
        builder.AddAttribute(8, "class", "mb-2.5 text-3xl text-gray-950 font-bold");
        builder.AddContent(9, "Link your Voyager account");
        builder.CloseElement();
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mb-2.5 text-lg text-gray-800 font-normal");
        builder.AddMarkupContent(13, "<b>Voyager</b> and ");
        builder.OpenElement(14, "b");
        builder.AddContent(15, AppConfig.AppDisplayName);
        builder.CloseElement();
        builder.AddMarkupContent(16, " have partnered up to streamline your crypto tax reporting. ");
        builder.OpenComponent<TextLink>(17);
        builder.AddComponentParameter(18, "Href", "https://help.taxapp.example/en/articles/voyager-partnership-details");
        builder.AddComponentParameter(19, "Target", Target.Blank);
        builder.AddComponentParameter(20, "Class", "font-semibold");
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(22, "Learn more")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "mb-3 md:mb-10 max-w-md text-center");
        // Unverified users see either a loader while a resend is in flight or the prompt with the
        // resend link, never both.
        if (!HasVerifiedEmail)
        {
            if (OnboardingState.Value.ResendEmailValidationLoading == LoadingValue.Loading)
            {
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "flex justify-center");
                builder.OpenComponent<VerticalLoader>(28);
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "mb-2.5 text-lg text-gray-800 font-normal");
                builder.AddMarkupContent(31, "You must verify your email address before linking your account with Voyager. Haven't received an email yet? Check your spam folder or ");
                builder.OpenComponent<TextLink>(32);
                // The resend link calls SendVerificationEmail; the loader above replaces it while
                // OnboardingState reports the resend as loading.
                builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SendVerificationEmail));
                builder.AddAttribute(34, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(35, "resend email now")));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }
        // Bound to _context instead of a Model so the form and LinkAccount share one EditContext.
        builder.OpenComponent<EditForm>(36);
        builder.AddComponentParameter(37, "EditContext", _context);
        // The EditContext argument is ignored; the form body always comes from BuildFormContent.
        builder.AddAttribute(38, "ChildContent", (RenderFragment<EditContext>)(editContext => BuildFormContent));
        builder.CloseComponent();
        builder.CloseElement();

        // While the Voyager state is loading, the skip and Import buttons are swapped for a
        // loader, so a second import cannot be started from here.
        if (VoyagerOnboardingState.Value.LoadingValue != LoadingValue.Loading)
        {
            builder.OpenElement(86, "div");
            builder.AddAttribute(87, "class", "mb-4 max-w-xs flex flex-row mx-auto justify-center items-center space-x-2");
            if (OnSkip != null)
            {
                builder.OpenComponent<Button>(88);
                builder.AddComponentParameter(89, "Size", Size.Large);
                builder.AddComponentParameter(90, "DisplayType", DisplayType.Secondary);
                // The skip button invokes the parent's OnSkip; it does not dispatch a step change
                // itself.
                builder.AddComponentParameter(91, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSkip));
                builder.AddAttribute(92, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(93, "I'll do this later")));
                builder.CloseComponent();
            }
            builder.OpenComponent<Tooltip>(94);
            builder.AddComponentParameter(95, "Content", "Email Verification is Required");
            builder.AddComponentParameter(96, "Placement", Placement.Top);
            // The tooltip is disabled once the email is verified, so it only explains the disabled
            // Import button.
            builder.AddComponentParameter(97, "Disabled", HasVerifiedEmail);
            builder.AddAttribute(98, "ChildContent", (RenderFragment)BuildImportButton);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(106, "div");
            builder.AddAttribute(107, "class", "flex justify-center");
            builder.OpenComponent<VerticalLoader>(108);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseElement();

        // Always rendered; ErrorMessageClasses decides whether it is visible.
        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", ErrorMessageClasses);
        builder.OpenElement(112, "div");
        builder.AddAttribute(113, "class", "absolute top-0 right-0 pr-3 pt-3 cursor-pointer text-gray-700 hover:text-gray-950 transition-color");
        // Dispatches CloseErrorMessageAction; the panel fades out only once ShowErrorMessage in
        // the Voyager state turns false.
        builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseErrorMessage));
        builder.OpenComponent<Icon>(115);
        builder.AddComponentParameter(116, "Type", IconType.Close);
        builder.AddComponentParameter(117, "Size", Size.Medium);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(119, "<div class=\"text-lg font-semibold\">Whoops, it looks like we were unable to authenticate this Voyager account. Please make sure your email, zip code, and last 4 digits of phone number match your Voyager account.</div>");
        builder.OpenElement(120, "div");
        builder.AddAttribute(121, "class", "text-lg mt-1");
        builder.AddContent(122, "For more details on how the Voyager x DorvoVan partnership works, please review this ");
        builder.OpenComponent<TextLink>(123);
        builder.AddComponentParameter(124, "Href", "https://help.taxapp.example/en/articles/voyager-partnership-details");
        builder.AddComponentParameter(125, "Target", Target.Blank);
        builder.AddComponentParameter(126, "Class", "font-semibold");
        builder.AddAttribute(127, "ChildContent", (RenderFragment)(linkBuilder => linkBuilder.AddContent(128, "Help Guide.")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Shown only to verified users, the only ones who can see the phone and ZIP inputs it
        // refers to.
        if (HasVerifiedEmail)
        {
            builder.OpenElement(129, "div");
            builder.AddAttribute(130, "class", "flex text-gray-800 max-w-md text-base mx-auto text-center my-2");
            builder.AddMarkupContent(131, "Entering your phone and ZIP Code authorizes ");
            builder.AddContent(132, AppConfig.AppDisplayName);
            builder.AddContent(133, " to retrieve your transaction history from the Voyager platform. Please note certain ");
            builder.AddContent(134, AppConfig.AppDisplayName);
            builder.AddContent(135, " transaction types and terminology may differ across Voyager and ");
            builder.AddContent(136, AppConfig.AppDisplayName);
            builder.AddMarkupContent(137, " systems.");
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    private void BuildFormContent(RenderTreeBuilder formBuilder)
    {
        // Attaches FluentValidation to the cascaded EditContext, which is what makes
        // _context.Validate() run the model's rules.
        formBuilder.OpenComponent<FluentValidationValidator>(39);
        formBuilder.CloseComponent();

        formBuilder.OpenElement(41, "div");
        formBuilder.AddAttribute(42, "class", "my-4");
        // Wraps the read-only email so users are told it must match their Voyager email.
        formBuilder.OpenComponent<Tooltip>(43);
        formBuilder.AddComponentParameter(44, "Content", "This email should match with your Voyager email.");
        formBuilder.AddComponentParameter(45, "Placement", Placement.Bottom);
        formBuilder.AddComponentParameter(46, "WrapperClass", "w-full");
        formBuilder.AddAttribute(47, "ChildContent", (RenderFragment)BuildEmailInput);
        formBuilder.CloseComponent();
        formBuilder.CloseElement();

        // The phone and ZIP fields exist only after verification, matching the disabled Import
        // button before it.
        if (HasVerifiedEmail)
        {
            formBuilder.OpenElement(55, "div");
            formBuilder.AddAttribute(56, "class", "grid grid-cols-1 xs:grid-cols-2 xs:space-x-3");

            formBuilder.OpenElement(57, "div");
            formBuilder.AddAttribute(58, "class", "w-full");
            formBuilder.OpenComponent<Input>(59);
            // For and ValueExpression point at the model property so validation messages for Last4
            // appear under this input.
            formBuilder.AddComponentParameter(60, "For", (Expression<Func<string>>)(() => _model.Last4));
            formBuilder.AddComponentParameter(61, "Label", "Last 4 digits of your phone");
            formBuilder.AddComponentParameter(62, "Placeholder", "0001");
            formBuilder.AddComponentParameter(63, "OuterClass", "mt-4");
            formBuilder.AddComponentParameter(64, "Value", _model.Last4);
            // Writes each edit straight into the shared model, which is what LinkAccount later
            // reads.
            formBuilder.AddComponentParameter(65, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => _model.Last4 = value));
            formBuilder.AddComponentParameter(66, "ValueExpression", (Expression<Func<string>>)(() => _model.Last4));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.OpenElement(68, "div");
            formBuilder.AddAttribute(69, "class", "w-full xs:pr-3");
            formBuilder.OpenComponent<Input>(70);
            // Same binding pattern as the phone field, pointed at ZipCode.
            formBuilder.AddComponentParameter(71, "For", (Expression<Func<string>>)(() => _model.ZipCode));
            formBuilder.AddComponentParameter(72, "Label", "ZIP / Postal Code");
            formBuilder.AddComponentParameter(73, "Placeholder", "00010");
            formBuilder.AddComponentParameter(74, "OuterClass", "mt-4");
            formBuilder.AddComponentParameter(75, "Value", _model.ZipCode);
            formBuilder.AddComponentParameter(76, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => _model.ZipCode = value));
            formBuilder.AddComponentParameter(77, "ValueExpression", (Expression<Func<string>>)(() => _model.ZipCode));
            formBuilder.CloseComponent();
            formBuilder.CloseElement();

            formBuilder.CloseElement();

            formBuilder.OpenElement(79, "div");
            formBuilder.AddAttribute(80, "class", "flex flex-row text-left items-center text-gray-600 text-sm mt-1.5");
            formBuilder.OpenComponent<Icon>(81);
            formBuilder.AddComponentParameter(82, "Type", IconType.Info);
            formBuilder.AddComponentParameter(83, "Size", Size.Small);
            formBuilder.CloseComponent();
            formBuilder.AddMarkupContent(85, "<span class=\"ml-1\">We need this information to verify your Voyager account.</span>");
            formBuilder.CloseElement();
        }
    }

    private void BuildEmailInput(RenderTreeBuilder inputBuilder)
    {
        inputBuilder.OpenComponent<Input>(48);
        // Read-only display of the claim email; the ValueChanged binding below stays, but the
        // disabled input gives the user no way to edit it.
        inputBuilder.AddComponentParameter(49, "Disabled", true);
        inputBuilder.AddComponentParameter(50, "Icon", IconType.Info);
        inputBuilder.AddComponentParameter(51, "OuterClass", "my-0");
        inputBuilder.AddComponentParameter(52, "Value", _model.EmailAddress);
        inputBuilder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => _model.EmailAddress = value));
        inputBuilder.AddComponentParameter(54, "ValueExpression", (Expression<Func<string>>)(() => _model.EmailAddress));
        inputBuilder.CloseComponent();
    }

    private void BuildImportButton(RenderTreeBuilder buttonBuilder)
    {
        buttonBuilder.OpenComponent<Button>(99);
        buttonBuilder.AddComponentParameter(100, "Size", Size.Large);
        buttonBuilder.AddComponentParameter(101, "DisplayType", DisplayType.Primary);
        // Disabled until the email is verified; the wrapping tooltip explains why.
        buttonBuilder.AddComponentParameter(102, "Disabled", ImportButtonDisabled);
        // LinkAccount runs the consent check and validation before anything leaves the component.
        buttonBuilder.AddComponentParameter(103, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, LinkAccount));
        buttonBuilder.AddAttribute(104, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddMarkupContent(105, "Import")));
        buttonBuilder.CloseComponent();
    }
}

/// <summary>
/// Form state for the linking step; Last4 and ZipCode start empty, which keeps the Trim calls in
/// LinkAccount from acting on null before the user types.
/// </summary>
public class LinkVoyagerAccountFormModel
{
    /// <summary>
    /// Seeded from the user's claims at initialization and shown read-only.
    /// </summary>
    public string EmailAddress { get; set; }

    public string Last4 { get; set; } = string.Empty;

    public string ZipCode { get; set; } = string.Empty;

    /// <summary>
    /// Set true once a submit gets past the consent step, and set back to false when validation
    /// fails.
    /// </summary>
    public bool SubmitInProgress { get; set; }
}
