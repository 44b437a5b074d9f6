/*
 * Renders the last onboarding step, whose button finishes onboarding only when the user's claims
 * show a verified email and otherwise shows a warning snackbar. For unverified users it adds a
 * link that dispatches a resend request and awaits its Result task before showing a success
 * message. The redirect URL in that request points back to this same step, with any partner,
 * through the impersonation URL helper. Unlike the email step, it sends nothing automatically when
 * it first renders.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.Infrastructure.Security.Extensions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.Complete;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.ResendEmailVerification;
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

public class Final : StatefulComponent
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
    /// Supplied by the parent as a parameter; Partner calls it on every read, so GetUrlForThisStep
    /// asks it twice.
    /// </summary>
    [Parameter]
    public required IPartnerProvider PartnerProvider { get; set; }
    private string? Partner => PartnerProvider.Partner();
    
    private string EmailAddress => UserIdentityResolver.GetEmail(UserState.Value.Claims);

    /// <summary>
    /// Re-evaluated from the claims on every read, so the click check and the render check each see
    /// the claims as they are at that moment.
    /// </summary>
    private bool IsUserVerified => UserIdentityResolver.HasVerifiedEmail(UserState.Value.Claims);
    
    /// <summary>
    /// Completion depends on the claims alone. An unverified user gets a warning, and no action is
    /// dispatched.
    /// </summary>
    private void OnComplete()
    {
        if (IsUserVerified)
        {
            Dispatcher.Dispatch(new OnboardingCompleteAction());
        }
        else
        {
            SnackbarService.Add("Please complete email verification before entering the app.", DisplayType.Warning);
        }
    }

    /// <summary>
    /// Awaits the action's Result task, which completes only when whatever handles the dispatched
    /// action sets it; a false result shows no snackbar. After the handler finishes, the
    /// EventCallback makes this component re-render.
    /// </summary>
    private async Task ResendEmailVerification()
    {
        var action = new ResendEmailVerificationActionRequest { RedirectUrl = GetUrlForThisStep() };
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

    private string GetUrlForThisStep()
    {
        // IndexOf returns -1 when Current is not in Steps, and ElementAt(-1) then throws.
        // Otherwise this reads the current step's own type, so index 4 gives the type of the fifth
        // step.
        var stepIndex =
            OnboardingState.Value.Steps.IndexOf(OnboardingState.Value.Current);
        var stepType = OnboardingState.Value.Steps.ElementAt(stepIndex).Type;
        
        // The step is written as its enum's integer value, so a step type whose value is 5 gives
        // step=5.
        Dictionary<string, string> queryParameters = new()
        {
            { "step", ((int)stepType).ToString() }
        };

        queryParameters.TryAddIf(Partner != null, "partner", Partner!);
        
        // Pairs are joined as they are, for example step=5&partner=x, with no escaping at this
        // point.
        var queryString = string.Join("&", queryParameters.Select(kvp => $"{kvp.Key}={kvp.Value}"));
        
        // The Uri constructor throws unless the helper returns an absolute address; AbsoluteUri
        // then returns its canonical string.
        return new Uri(NavigationManager.GetImpersonationUrl(
            role: "individual",
            userId: null,
            roleUserId: null,
            feature: Feature.UserManagement,
            returnUrlQueryString: $"?{queryString}",
            returnUrlEncode: true
        )).AbsoluteUri;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source position so the renderer can match frames between
        // renders; the two resend branches use separate ranges.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-full h-full p-8 flex flex-col");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "mx-auto my-auto flex-initial");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "mb-3 md:mb-10 max-w-md text-center");
        builder.AddMarkupContent(6, "<img class=\"mx-auto mb-6\" src=\"/assets/individual/onboarding/complete.svg\" alt=\"Onboarding Complete\">\n            ");
        builder.OpenElement(7, "h1");
        builder.AddAttribute(8, "class", "mb-2.5 text-3xl text-gray-950 font-bold");
        builder.AddContent(9, "Blast off!");
        builder.CloseElement();
        builder.AddMarkupContent(10, "\n            ");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "mb-2.5 text-lg text-gray-800 font-normal");
        builder.AddMarkupContent(13, "\n                You're all set to build your tax reports and track your portfolio.\n            ");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(14, "\n\n        ");

        // The Button renders this fragment into its own builder, so sequence 23 does not clash
        // with the outer frames.
        RenderFragment buttonText = content => content.AddContent(23, "Let's Go!");

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "mb-4 max-w-xs flex flex-row mx-auto justify-center items-center space-x-2");
        builder.OpenComponent<Button>(17);
        builder.AddComponentParameter(18, "DisplayType", DisplayType.Primary);
        builder.AddComponentParameter(19, "Size", Size.Medium);
        builder.AddComponentParameter(20, "SuffixIcon", IconType.ArrowRight);
        // OnComplete is synchronous, but the factory still makes Blazor re-render this component
        // after the click.
        builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnComplete));
        builder.AddAttribute(22, "ChildContent", buttonText);
        builder.CloseComponent();
        builder.CloseElement();

        // Closes the centered block; anything below sits directly in the outer flex column.
        builder.CloseElement();

        // Verified users see no resend area at all. For other users, a loader replaces the link
        // while a resend is Loading, which blocks repeated clicks.
        if (!IsUserVerified)
        {
            if (OnboardingState.Value.ResendEmailValidationLoading != LoadingValue.Loading)
            {
                RenderFragment linkText = content => content.AddContent(30, "resend email now");

                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "text-lg text-center font-normal text-gray-800");
                builder.AddMarkupContent(26, "\n                Haven’t received your email yet? Check your spam folder or ");
                builder.OpenComponent<TextLink>(27);
                builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ResendEmailVerification));
                builder.AddAttribute(29, "ChildContent", linkText);
                builder.CloseComponent();
                builder.AddMarkupContent(31, ".\n            ");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "flex justify-center items-center");
                builder.OpenComponent<VerticalLoader>(34);
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        builder.CloseElement();
    }
}
