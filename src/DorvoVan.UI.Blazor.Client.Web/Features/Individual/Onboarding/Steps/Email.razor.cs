/*
 * Renders the onboarding step that asks an individual user to confirm their email address, showing
 * the address read from the user's claims and a link to send the verification email again. After
 * its first render it dispatches a resend request on its own. A click on the link dispatches the
 * same request and awaits its Result task, and a success snackbar appears only when that result is
 * true. Both requests carry a redirect URL built from the step after the current one plus any
 * partner, wrapped by the impersonation URL helper.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ResendEmailVerification;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ToNextStep;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

public class Email : StatefulComponent
{
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    
    [Inject]
    public required IStateLoader<UserState> UserState { get; set; }
    
    [Inject]
    public required IUserIdentityResolver UserIdentityResolver { get; set; }
    
    [Inject]
    public required IState<OnboardingState> OnboardingState { get; set; }
    
    [Inject]
    public required ISnackbarService SnackbarService { get; set; }
    
    [Inject]
    public required NavigationManager NavigationManager { get; set; }
    
    /// <summary>
    /// Supplied by the parent as a parameter rather than injected; Partner calls it on every read,
    /// so GetUrlForNextStep asks it twice.
    /// </summary>
    [Parameter]
    public required IPartnerProvider PartnerProvider { get; set; }
    private string? Partner => PartnerProvider.Partner();
    
    /// <summary>
    /// Computed on every access from the current claims, so each render shows whatever address the
    /// user state holds at that moment.
    /// </summary>
    private string EmailAddress => UserIdentityResolver.GetEmail(UserState.Value.Claims);

    private void ToNextStep()
    {
        Dispatcher.Dispatch(new OnboardingToNextStepAction());
    }
    
    /// <summary>
    /// Unlike the first-render request, this one awaits the action's Result task, which completes
    /// only when whatever handles the dispatched action sets it; a false result or a task that
    /// never completes shows no snackbar. Because it is wired through EventCallback, the component
    /// re-renders after the handler finishes.
    /// </summary>
    private async Task ResendEmailVerification()
    {
        var action = new ResendEmailVerificationActionRequest { RedirectUrl = GetUrlForNextStep() };
        Dispatcher.Dispatch(action);
        if (await action.Result.Task)
        {
            DisplayResendEmailVerificationSuccessMessage();
        }
    }

    private void DisplayResendEmailVerificationSuccessMessage()
    {
        SnackbarService.Add("Email sent! Please check your inbox.", DisplayType.Success);
    }

    private string GetUrlForNextStep()
    {
        // Assumes a step follows Current: with Current at index 2 the next index is 3, and
        // ElementAt throws if Steps has no element there. An IndexOf result of -1 would give index
        // 0, the first step.
        var nextStepIndex =
            OnboardingState.Value.Steps.IndexOf(OnboardingState.Value.Current) + 1;
        var nextStepType = OnboardingState.Value.Steps.ElementAt(nextStepIndex).Type;
        
        // The step is written as its enum's integer value, so a next step type whose value is 3
        // gives step=3.
        Dictionary<string, string> queryParameters = new()
        {
            { "step", ((int)nextStepType).ToString() }
        };

        queryParameters.TryAddIf(Partner != null, "partner", Partner!);
        
        // Keys and values are joined as they are, for example step=3&partner=x, with no escaping
        // at this point.
        var queryString = string.Join("&", queryParameters.Select(kvp => $"{kvp.Key}={kvp.Value}"));
        
        // The Uri constructor needs an absolute address and throws otherwise; AbsoluteUri then
        // returns its canonical string. The query string is passed as the return URL part with
        // returnUrlEncode set.
        return new Uri(NavigationManager.GetImpersonationUrl(
            role: "individual",
            userId: null,
            roleUserId: null,
            feature: Feature.UserManagement,
            returnUrlQueryString: $"?{queryString}",
            returnUrlEncode: true
        )).AbsoluteUri;
    }

    protected override void OnAfterRender(bool firstRender)
    {
        base.OnAfterRender(firstRender);

        // Sent once per component instance, after the first render. This dispatch does not await
        // Result, so no success snackbar follows it.
        if (firstRender)
        {
            Dispatcher.Dispatch(new ResendEmailVerificationActionRequest { RedirectUrl = GetUrlForNextStep()});
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position so the renderer can match frames between
        // renders. The two branches below use separate ranges, and the fragment's 24 belongs to
        // its own child builder.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full h-full p-8 flex flex-col");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mx-auto my-auto flex-initial");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "mb-3 md:mb-10 max-w-md text-center");
        builder.AddMarkupContent(6, "<img class=\"mx-auto mb-6\" src=\"/assets/individual/onboarding/email.svg\" alt=\"Onboarding Email Confirmation\">\n            ");
        builder.OpenElement(7, "h1");
        builder.AddAttribute(8, "class", "mb-2.5 text-3xl text-gray-950 font-bold");
        builder.AddContent(9, "Please check your inbox");
        builder.CloseElement();
        builder.AddMarkupContent(10, "\n            ");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mb-2.5 text-lg text-gray-800 font-normal");
        builder.AddMarkupContent(13, "\n                Almost there! We sent an email to ");
        builder.OpenElement(14, "span");
        builder.AddAttribute(15, "class", "font-bold text-gray-900");
        builder.AddContent(16, EmailAddress);
        builder.CloseElement();
        builder.AddMarkupContent(17, ". Click on the link inside to verify your email address.\n            ");
        builder.CloseElement();
        builder.CloseElement();

        // Closes the centered block; the resend area below sits directly in the outer flex column.
        builder.CloseElement();

        // While a resend is Loading, a loader replaces the link, so it cannot be clicked again
        // until the state leaves Loading.
        if (OnboardingState.Value.ResendEmailValidationLoading != LoadingValue.Loading)
        {
            RenderFragment linkText = content => content.AddContent(24, "resend email now");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "text-lg text-center font-normal text-gray-800");
            builder.AddMarkupContent(20, "\n            Haven’t received your email yet? Check your spam folder or ");
            builder.OpenComponent<TextLink>(21);
            builder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendEmailVerification));
            builder.AddAttribute(23, "ChildContent", linkText);
            builder.CloseComponent();
            builder.AddMarkupContent(25, ".\n        ");
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "flex justify-center items-center");
            builder.OpenComponent<VerticalLoader>(28);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }
}
