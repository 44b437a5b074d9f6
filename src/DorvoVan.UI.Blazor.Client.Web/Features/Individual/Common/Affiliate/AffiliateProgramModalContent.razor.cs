/*
 * Renders the referral invite form and the shareable referral link for the current promoter.
 * OnInitialized creates one FormModel and an EditContext around it. The inputs write into that
 * model, and the FluentValidationValidator child hooks FluentValidation into the context. On
 * submit, SendInvites refreshes the name requirement from IndividualState, validates, and
 * dispatches a SendReferralEmailRequest through Fluxor. The promoter state's
 * SendReferralEmailLoadingValue then drives the disabled button and spinner. The link and social
 * buttons come from the promotion whose CampaignId equals PromoterState.DefaultCampaignId, and
 * copying it goes through the JS runtime, a snackbar and an analytics event.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.MultiTextInput;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Sentry;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Blazored.FluentValidation;
using FluentValidation;
using FluentValidation.Validators;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate
{
    /// <summary>
    /// Represents the content of the modal for the affiliate program.
    /// </summary>
    public partial class AffiliateProgramModalContent : StatefulComponent
    {
        /// <summary>
        /// Wraps _formModel. Both are created together once, and validation messages are tracked
        /// against that model instance, so replacing one without the other would detach the
        /// messages from the fields being edited.
        /// </summary>
        private EditContext _editContext;
        /// <summary>
        /// Mutated in place by the ValueChanged and ValuesChanged callbacks below, and read by
        /// SendInvites when building the request.
        /// </summary>
        private FormModel _formModel;

        /// <summary>
        /// An injectable instance of an individual state loader service.
        /// </summary>
        [Inject]
        public IStateLoader<IndividualState> IndividualState { get; set; }

        /// <summary>
        /// An injectable instance of a promoter state loader service.
        /// </summary>
        [Inject]
        public IStateLoader<PromoterState> PromoterState { get; set; }

        /// <summary>
        /// An injectable instance of a snackbar service.
        /// </summary>
        [Inject]
        public ISnackbarService SnackbarService { get; set; }

        /// <summary>
        /// An injectable instance of a JavaScript runtime service.
        /// </summary>
        [Inject]
        public IJSRuntimeService JsRuntime { get; set; }

        /// <summary>
        /// An injectable instance of a analytics service.
        /// </summary>
        [Inject]
        public IAnalytics Analytics { get; set; }

        /// <summary>
        /// An injectable instance of a dispatched store service.
        /// </summary>
        [Inject]
        public IDispatcher Dispatcher { get; set; }

        /// <summary>
        /// Gets or sets the custom CSS classes to be applied to the modal content.
        /// </summary>
        [Parameter]
        public string Class { get; set; }

        /// <summary>
        /// Gets the promotion.
        /// </summary>
        private Promotion Promotion => PromoterState.Value.Promoter?.Promotions
            .FirstOrDefault(o => o.CampaignId == DorvoVan.UI.State.Features.User.Promoter.Store.PromoterState.DefaultCampaignId);

        /// <summary>
        /// Gets the referral link.
        /// </summary>
        private string ReferralLink => Promotion?.ReferralLink?.OriginalString;

        /// <summary>
        /// Gets a value indicating whether a request is in progress.
        /// </summary>
        private bool RequestInProgress => PromoterState.Value is { SendReferralEmailLoadingValue: LoadingValue.Loading };

        /// <summary>
        /// Gets a value indicating whether the submit button is disabled.
        /// </summary>
        private bool SubmitDisabled => RequestInProgress;

        /// <summary>
        /// Gets a value indicating whether full name is required.
        /// </summary>
        private bool RequireFullName => string.IsNullOrEmpty(IndividualState.Value.FirstName) && string.IsNullOrEmpty(IndividualState.Value.LastName);

        /// <summary>
        /// Sends invites to the specified email addresses.
        /// <remarks>
        /// If the form is not valid, the method will return without sending the invites.
        /// </remarks>
        /// </summary>
        private void SendInvites()
        {
            // The validator's name rules only run When RequireFullName is true, so the flag is
            // recomputed from live IndividualState just before validating. For example, with
            // FirstName "Ann" and no LastName, the flag is false because both names must be empty.
            _formModel.RequireFullName = RequireFullName;
            // Validate runs every ModelValidator rule, and on failure it leaves the messages in
            // the context for the inputs to show. For example, six addresses fail the "Maximum of
            // 5" rule and nothing is dispatched.
            if (!_editContext.Validate()) return;

            // The addresses are snapshotted into an immutable list. Typed names are sent only when
            // the user had no name on record; otherwise both are null even if fields hold text.
            Dispatcher.Dispatch(new SendReferralEmailRequest
            {
                EmailAddresses = _formModel.EmailAddresses.ToImmutableList(),
                FirstName = RequireFullName ? _formModel.FirstName : null,
                LastName = RequireFullName ? _formModel.LastName : null
            });
        }

        /// <summary>
        /// Copies the referral link to the clipboard and displays a notification.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        private async Task CopyToClipboard()
        {
            // A missing default-campaign promotion, a missing link or an empty link all end here
            // with no snackbar and no analytics.
            var referralLink = Promotion?.ReferralLink?.OriginalString;
            if (string.IsNullOrEmpty(referralLink)) return;

            // The snackbar and tracking come after the await, so they only happen once the copy
            // call completes. If it throws, neither runs.
            await JsRuntime.CopyToClipboard(referralLink);
            SnackbarService.Add("Referral link copied", DisplayType.Success, true, false);
            // The TextCopy source marks this as the copy-button path, separate from any copies
            // tracked elsewhere.
            Analytics.Track(new AffiliateLinkCopiedEvent { Source = AffiliateLinkSource.TextCopy });
        }

        protected override void OnInitialized()
        {
            // The base StatefulComponent initialization runs before the model is built from state.
            base.OnInitialized();

            // RequireFullName is set here at start and refreshed from live state in SendInvites
            // before validating, so the form and the dispatched names agree.
            _formModel = new FormModel { RequireFullName = RequireFullName };
            // Created after the model so the context binds to this exact instance.
            _editContext = new EditContext(_formModel);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", Class);
            __builder.OpenComponent<EditForm>(2);
            // EditForm is given the EditContext rather than a Model, so it validates the same
            // context SendInvites calls Validate on.
            __builder.AddComponentParameter(3, "EditContext", _editContext);
            __builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => __builder2 => {
                // Without this child, _editContext.Validate would have no FluentValidation rules
                // to run and would pass any input.
                __builder2.OpenComponent<FluentValidationValidator>(5);
                __builder2.CloseComponent();
                // Re-evaluated on every render, so the name fields appear or disappear as
                // IndividualState changes.
                if (RequireFullName)
                {
                    __builder2.OpenElement(6, "div");
                    __builder2.AddAttribute(7, "class", "flex items-center gap-x-2");
                    __builder2.OpenComponent<Input>(8);
                    // For and ValueExpression tie the input to FirstName, which is how it finds
                    // the validation messages for that field.
                    __builder2.AddComponentParameter(9, "For", (Expression<Func<string>>)(() => _formModel.FirstName));
                    __builder2.AddComponentParameter(10, "Label", "Your first name");
                    __builder2.AddComponentParameter(11, "Value", _formModel.FirstName);
                    // Writes straight into the shared model and does not re-validate by itself.
                    __builder2.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => _formModel.FirstName = value)));
                    __builder2.AddComponentParameter(13, "ValueExpression", (Expression<Func<string>>)(() => _formModel.FirstName));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(14, "\n                ");
                    __builder2.OpenComponent<Input>(15);
                    __builder2.AddComponentParameter(16, "For", (Expression<Func<string>>)(() => _formModel.LastName));
                    __builder2.AddComponentParameter(17, "Label", "Your last name");
                    __builder2.AddComponentParameter(18, "Value", _formModel.LastName);
                    __builder2.AddComponentParameter(19, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => _formModel.LastName = value)));
                    __builder2.AddComponentParameter(20, "ValueExpression", (Expression<Func<string>>)(() => _formModel.LastName));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }
                // The Validator parameter lets the input check each entry with EmailValidator as
                // it is added. ModelValidator still checks the whole list on submit.
                __builder2.OpenComponent<MultiTextInput>(21);
                __builder2.AddComponentParameter(22, "For", (Expression<Func<IEnumerable<string>>>)(() => _formModel.EmailAddresses));
                __builder2.AddComponentParameter(23, "Placeholder", "Enter email addresses");
                __builder2.AddComponentParameter(24, "Validator", (AbstractValidator<string>)new EmailValidator());
                __builder2.AddComponentParameter(25, "Values", _formModel.EmailAddresses);
                // The callback replaces the whole sequence, which keeps the list-level rules
                // (non-empty, at most five, all valid) meaningful.
                __builder2.AddComponentParameter(26, "ValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, new Action<IEnumerable<string>>(value => _formModel.EmailAddresses = value)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(27, "\n\n        ");
                __builder2.OpenComponent<Button>(28);
                __builder2.AddComponentParameter(29, "Class", "mt-4");
                __builder2.AddComponentParameter(30, "DisplayType", (DisplayType?)DisplayType.Primary);
                __builder2.AddComponentParameter(31, "Size", (Size?)Size.ExtraLarge);
                // Disabled while the send request is Loading, so repeated clicks cannot dispatch
                // duplicate requests.
                __builder2.AddComponentParameter(32, "Disabled", SubmitDisabled);
                // SendInvites is synchronous; it only dispatches, and the result arrives through
                // PromoterState.
                __builder2.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(SendInvites)));
                __builder2.AddAttribute(34, "ChildContent", (RenderFragment)(__builder3 => {
                    // The return ends this fragment early, so the "Send Invites" label is never
                    // emitted alongside the spinner.
                    if (RequestInProgress)
                    {
                        __builder3.OpenElement(35, "span");
                        __builder3.AddMarkupContent(36, "\n                        Sending ");
                        __builder3.OpenComponent<Icon>(37);
                        __builder3.AddComponentParameter(38, "Type", IconType.Spinner);
                        __builder3.AddComponentParameter(39, "Size", (Size?)Size.Small);
                        __builder3.AddComponentParameter(40, "Spin", true);
                        __builder3.AddComponentParameter(41, "Fill", Fill.CurrentColor);
                        __builder3.AddComponentParameter(42, "Class", "text-gray-700 ml-2");
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                        return;
                    }
                    __builder3.AddMarkupContent(43, "<span>\n                        Send Invites\n                    </span>");
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(44, "\n\n        <div class=\"w-full h-px my-6 bg-gray-200\"></div>\n\n        ");
                __builder2.OpenElement(45, "div");
                __builder2.AddAttribute(46, "class", "flex items-center");
                // The read-only input shows the referral link, and its attached button runs
                // CopyToClipboard. The value is null when no default-campaign promotion exists.
                __builder2.OpenComponent<Input>(47);
                __builder2.AddComponentParameter(48, "ReadOnly", true);
                __builder2.AddComponentParameter(49, "Size", (Size?)Size.Large);
                __builder2.AddComponentParameter(50, "Value", ReferralLink);
                __builder2.AddComponentParameter(51, "For", (Expression<Func<string>>)(() => ReferralLink));
                __builder2.AddComponentParameter(52, "ValueExpression", (Expression<Func<string>>)(() => ReferralLink));
                __builder2.AddComponentParameter(53, "Label", "Share your custom referral link");
                __builder2.AddComponentParameter(54, "InputColorClass", "text-gray-600");
                __builder2.AddComponentParameter(55, "ButtonText", "Copy link");
                __builder2.AddComponentParameter(56, "OuterClass", "my-0");
                __builder2.AddComponentParameter(57, "ButtonOnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(CopyToClipboard)));
                __builder2.CloseComponent();
                // The social share buttons need a promotion, so they are skipped when none matches
                // the default campaign; ShowEmail is false.
                if (Promotion != null)
                {
                    __builder2.OpenComponent<SocialButtons>(58);
                    __builder2.AddComponentParameter(59, "ShowEmail", false);
                    __builder2.AddComponentParameter(60, "Promotion", Promotion);
                    __builder2.AddComponentParameter(61, "Class", "pt-6");
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
