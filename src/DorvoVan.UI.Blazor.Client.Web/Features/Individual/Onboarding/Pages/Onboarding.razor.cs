/*
 * Routable onboarding page that reads the partner and step from the query string and starts
 * loading onboarding state with a Fluxor action. It then renders whichever step the store reports
 * as current. OnInitialized maps the step value to a StepType, rewrites the URL to its numeric
 * form and dispatches the load request. Each render reads OnboardingState afresh, so the store,
 * not this component, decides which step shows. The partner value resolves to an IPartnerProvider
 * that supplies the illustration and is passed to most steps.
 */
using System;
using System.Linq;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Layouts;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.LoadOnboarding;
using DorvoVan.UI.State.Features.Individual.Onboarding.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using DorvoVan.UI.State.Features.Individual.Partner.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Pages;

[Route("/individual/onboarding")]
[Layout(typeof(global::DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual.IndividualAuthLayout))]
public class Onboarding : StatefulComponent
{
    /// <summary>
    /// Fallback step, used when no step value is given or it cannot be mapped to a defined
    /// StepType.
    /// </summary>
    private const StepType InitialStepType = StepType.Welcome;
    
    [Inject] public required IState<OnboardingState> OnboardingState { get; set; }
    [Inject] public required IRouting Routing { get; set; }
    [Inject] public required IPartnerStrategy PartnerStrategy { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required NavigationManager NavigationManager { get; set; }
    
    [Parameter, SupplyParameterFromQuery] public string? Partner { get; set; }
    [Parameter, SupplyParameterFromQuery] public string? Step { get; set; }
    
    #region UI Elements

    /// <summary>
    /// Resolved again on every access, so each render and each step parameter goes through
    /// PartnerStrategy with the current Partner value.
    /// </summary>
    private IPartnerProvider PartnerProvider => PartnerStrategy.Resolve(Partner);
    
    /// <summary>
    /// The main column and illustration widths come from the same ShowIllustration flag. When it is
    /// set they are 2/3 and 1/3 on large screens; when it is not they are full width and zero. The
    /// CSS transition animates the change.
    /// </summary>
    private string MainContentWidth => OnboardingState.Value.Current.ShowIllustration ? "w-full lg:w-2/3" : "w-full";
    
    private string IllustrationWidth => OnboardingState.Value.Current.ShowIllustration ? "w-1/3" : "w-0";

    private string IllustrationUrl => PartnerProvider.IllustrationUrl();

    #endregion

    #region Lifecycle

    protected override void OnInitialized()
    {
        base.OnInitialized();

        var stepType = InitialStepType;
        
        // With no step value the page starts at Welcome and the URL is left untouched.
        if (!string.IsNullOrEmpty(Step))
        {
            // Parse step type
            var parsed = Enum.TryParse(string.Join(string.Empty, Step.Where(char.IsDigit)), out stepType);
         
            // TryParse accepts any number even when no member has that value, so IsDefined is
            // needed to send undefined numbers back to Welcome.
            if (!parsed || !Enum.IsDefined(typeof(StepType), stepType))
            {
                Logger.LogWarning("Failed to parse {parameterName}: {parameter} to the valid {enum}.", nameof(Step), Step, nameof(StepType));
                
                stepType = InitialStepType;
            }
            
            // Normalize step parameter to the numeric step type
            var uri = NavigationManager.GetUriWithQueryParameter("step", ((int)stepType).ToString("D"));
            // Navigates on the client without a full reload. This runs even when the value was
            // already numeric, and after a bad parse it puts Welcome's number in the URL.
            NavigationManager.NavigateTo(uri, forceLoad: false);
        }
        
        // Dispatched on every initialization. InitialStep is Welcome, the parsed step or the
        // fallback.
        Dispatcher.Dispatch(new LoadOnboardingRequestAction
        {
            Partner = Partner,
            InitialStep = stepType
        });
    }
    
    #endregion
    
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Routing.TitleForRoute("/individual/onboarding"))));
        builder.CloseComponent();

        builder.OpenComponent<LayoutView>(3);
        // Renders the step UI as Body of OnboardingLayout, which is nested inside the page-level
        // layout named by the Layout attribute.
        builder.AddComponentParameter(4, "Layout", typeof(OnboardingLayout));
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(6, "div");
            content.AddAttribute(7, "class", "flex flex-col h-screen " + MainContentWidth + " bg-white transition-width ease-in-out delay-200 duration-1000");

            content.OpenComponent<OnboardingHeader>(8);
            content.CloseComponent();

            content.OpenElement(9, "div");
            content.AddAttribute(10, "class", "flex flex-1 overflow-auto");

            // Each branch uses its own sequence numbers, so the diff sees a different component
            // when the step changes. Platform-selection steps also get SelectedPlatforms from the
            // store, and a StepType with no case here leaves the scroll area empty.
            switch (OnboardingState.Value.Current.Type)
            {
                case StepType.Welcome:
                    content.OpenComponent<Welcome>(11);
                    content.AddComponentParameter(12, "PartnerProvider", PartnerProvider);
                    content.CloseComponent();
                    break;
                case StepType.Country:
                    content.OpenComponent<Country>(13);
                    content.CloseComponent();
                    break;
                case StepType.Accounts:
                    content.OpenComponent<Platforms>(14);
                    content.AddComponentParameter(15, "SelectedPlatforms", OnboardingState.Value.SelectedPlatforms);
                    content.AddComponentParameter(16, "PartnerProvider", PartnerProvider);
                    content.CloseComponent();
                    break;
                case StepType.Email:
                    content.OpenComponent<Email>(17);
                    content.AddComponentParameter(18, "PartnerProvider", PartnerProvider);
                    content.CloseComponent();
                    break;
                case StepType.Final:
                    content.OpenComponent<Final>(19);
                    content.AddComponentParameter(20, "PartnerProvider", PartnerProvider);
                    content.CloseComponent();
                    break;
                case StepType.LinkVoyagerAccount:
                    content.OpenComponent<Voyager>(21);
                    content.AddComponentParameter(22, "PartnerProvider", PartnerProvider);
                    content.CloseComponent();
                    break;
                case StepType.CoinStatsAccounts:
                    content.OpenComponent<CoinStatsPlatforms>(23);
                    content.AddComponentParameter(24, "SelectedPlatforms", OnboardingState.Value.SelectedPlatforms);
                    content.AddComponentParameter(25, "PartnerProvider", PartnerProvider);
                    content.CloseComponent();
                    break;
                case StepType.VoyagerTermsAndConditions:
                    content.OpenComponent<VoyagerTermsAndConditions>(26);
                    content.CloseComponent();
                    break;
                case StepType.MetaMaskAccounts:
                    content.OpenComponent<MetaMaskPlatforms>(27);
                    content.AddComponentParameter(28, "SelectedPlatforms", OnboardingState.Value.SelectedPlatforms);
                    content.AddComponentParameter(29, "PartnerProvider", PartnerProvider);
                    content.CloseComponent();
                    break;
                case StepType.PlatformPurpose:
                    content.OpenComponent<PlatformPurpose>(30);
                    content.CloseComponent();
                    break;
            }

            // Closes the scrollable step area and then the main column, so the illustration
            // becomes the main column's sibling in the layout's flex row.
            content.CloseElement();
            content.CloseElement();

            // Illustration
            content.OpenElement(31, "div");
            // Hidden below the lg breakpoint whatever the step; at lg and above its width follows
            // IllustrationWidth.
            content.AddAttribute(32, "class", "hidden lg:flex flex-col " + IllustrationWidth + " items-center justify-center max-h-screen transition-width delay-200 duration-1000");
            content.OpenElement(33, "img");
            content.AddAttribute(34, "class", "w-full h-full object-cover");
            content.AddAttribute(35, "src", IllustrationUrl);
            content.AddAttribute(36, "alt", "Onboarding Illustration");
            content.CloseElement();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
