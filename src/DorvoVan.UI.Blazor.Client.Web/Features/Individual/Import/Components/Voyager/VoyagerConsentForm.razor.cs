/*
 * Asks the user to accept Voyager's terms in three gated steps. Scrolling the terms box until an
 * IntersectionObserver placed after the last paragraph becomes visible sets _termsRead, which
 * enables the checkbox. Ticking the checkbox sets _hasConfirmed, which enables Accept unless the
 * consent status in VoyagerOnboardingState is loading. Accept dispatches
 * AcceptVoyagerTermsRequest, waits for that request's result, and calls OnTermsAccepted only when
 * the result is true. While loading, the button also shows a spinner.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.IntersectionObserver;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Actions.AcceptVoyagerTerms;
using DorvoVan.UI.State.Features.Individual.Onboarding.Voyager.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.Voyager;

public partial class VoyagerConsentForm : StatefulComponent
{
    [Inject] public required IState<VoyagerOnboardingState> VoyagerOnboardingState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Parameter] public string? Class { get; set; }
    [Parameter] public Action? OnTermsAccepted { get; set; }

    /// <summary>
    /// Set only by the observer callback and never reset in this component, so scrolling back up
    /// keeps the checkbox enabled.
    /// </summary>
    private bool _termsRead;
    /// <summary>
    /// Two-way bound to the checkbox through the Value, ValueChanged and ValueExpression
    /// parameters.
    /// </summary>
    private bool _hasConfirmed;

    private bool CheckboxDisabled => !_termsRead;
    /// <summary>
    /// Example: confirmed while the consent status is Loading gives true (disabled). Confirmed and
    /// not loading gives false (enabled). Not confirmed is always disabled.
    /// </summary>
    private bool AcceptButtonDisabled => !_hasConfirmed || VoyagerOnboardingState.Value.ConsentStatusLoadingValue == LoadingValue.Loading;

    /// <summary>
    /// Handler for the Accept button, despite its name. The request carries its own Result, whose
    /// Task is awaited, so this method resumes only when whatever handles the dispatched request
    /// completes that task.
    /// </summary>
    private async Task ToggleCheckbox()
    {
        AcceptVoyagerTermsRequest request = new();
        Dispatcher.Dispatch(request);

        var hasAcceptedTerms = await request.Result.Task;

        // A false result leaves the form as it is, and the user can press Accept again.
        if (hasAcceptedTerms)
        {
            // OnTermsAccepted is a plain Action rather than an EventCallback, so invoking it does
            // not by itself make the parent re-render.
            OnTermsAccepted?.Invoke();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Blazor omits an attribute whose value is null, so a missing Class renders a div without
        // a class attribute.
        builder.AddAttribute(1, "class", Class);
        builder.AddMarkupContent(2, "<p class=\"text-xl font-regular text-gray-950 mt-2\">\n        Please review Voyager's terms and conditions below. Accepting them is required before importing your Voyager data into DorvoVan.\n    </p>\n    ");

        builder.OpenComponent<IntersectionObserverRoot>(3);
        // max-h-96 with overflow-y-scroll makes the terms scroll inside this box, so the observer
        // at the end comes into view only after scrolling through them.
        builder.AddComponentParameter(4, "class", "flex flex-col gap-y-4 mt-4 border p-2 text-lg font-regular text-gray-950 max-h-96 overflow-y-scroll");
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(6, "<p>\n            I hereby authorize and direct Voyager Digital, LLC (“Voyager”) to disclose and release to DorvoVan (“DorvoVan”) all data Voyager holds about me, including my personal data and data concerning my activity on the Voyager cryptocurrency exchange platform. Voyager’s disclosure and release shall be contingent upon my agreement to DorvoVan’s Terms and Conditions. I understand that by clicking [“Accept”], I will be redirected to DorvoVan’s website in order to agree to DorvoVan’s Terms and Conditions and to register my existing DorvoVan account or to sign up for a DorvoVan account. I understand that any and all actions I take on or through DorvoVan’s website or platform establish a direct relationship between DorvoVan and me.\n        </p>\n        ");
            content.AddMarkupContent(7, "<p>\n            I understand that DorvoVan and Voyager are separate companies, and that DorvoVan is offering this service to me entirely independently of Voyager. By choosing to consent to this disclosure and sign up for DorvoVan’s services, I hereby waive all claims for loss, damage or other harm against Voyager, its affiliates, employees, officers and agents (collectively, the “Voyager Releases”) arising from Voyager’s compliance with my direction to release my data to DorvoVan or DorvoVan’s provision of services to me.\n        </p>\n        ");
            content.AddMarkupContent(8, "<p>\n            I voluntarily consent to this authorization, and understand that I may decline to consent. If I decline to consent, I understand that Voyager will be unable to disclose or release any of my data to DorvoVan and that I may be unable to utilize DorvoVan’s tax reporting services in connection with my Voyager account. [This authorization shall remain in effect until the earlier of three year(s) from the date of my authorization or written notice of my revocation to Voyager; provided, however, that such revocation shall not apply to any disclosures that Voyager made to DorvoVan in reliance on and in compliance with my authorization prior to receiving written notice of such revocation.]\n        </p>\n        ");
            content.AddMarkupContent(9, "<p>\n            By clicking [“Accept”], I understand and agree to the terms set forth above.\n        </p>\n        ");

            content.OpenComponent<IntersectionObserver>(10);
            // Creating the callback with this as the receiver re-renders the component, which
            // re-evaluates CheckboxDisabled and enables the checkbox.
            content.AddComponentParameter(11, "OnElementBecomesVisible", EventCallback.Factory.Create(this, () => { _termsRead = true; }));
            content.CloseComponent();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(12, "\n\n    ");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "flex flex-col gap-y-4 items-start gap-x-4 mt-10");

        builder.OpenComponent<Checkbox>(15);
        builder.AddComponentParameter(16, "Label", "I have read and agree to the terms");
        builder.AddComponentParameter(17, "Disabled", CheckboxDisabled);
        builder.AddComponentParameter(18, "Size", (Size?)Size.Large);
        builder.AddComponentParameter(19, "Value", _hasConfirmed);
        builder.AddComponentParameter(20, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { _hasConfirmed = value; }));
        // ValueExpression tells Checkbox which field it is bound to, alongside Value and
        // ValueChanged.
        builder.AddComponentParameter(21, "ValueExpression", (Expression<Func<bool>>)(() => _hasConfirmed));
        builder.CloseComponent();

        builder.AddMarkupContent(22, "\n        ");
        builder.OpenComponent<Button>(23);
        // Re-evaluated on every render, so the button unlocks as soon as the checkbox is ticked
        // and locks again while the state reports Loading.
        builder.AddComponentParameter(24, "Disabled", AcceptButtonDisabled);
        builder.AddComponentParameter(25, "Size", (Size?)Size.ExtraLarge);
        builder.AddComponentParameter(26, "DisplayType", (DisplayType?)DisplayType.Primary);
        // Clicking Accept runs ToggleCheckbox, and the receiver re-renders once the awaited result
        // arrives.
        builder.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleCheckbox));
        builder.AddComponentParameter(28, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(29, "span");
            content.AddMarkupContent(30, "\n                Accept\n");

            // The spinner shares the loading condition with AcceptButtonDisabled, so it appears
            // exactly while the button is locked for loading.
            if (VoyagerOnboardingState.Value.ConsentStatusLoadingValue == LoadingValue.Loading)
            {
                content.OpenComponent<Icon>(31);
                content.AddComponentParameter(32, "Type", IconType.Spinner);
                content.AddComponentParameter(33, "Size", (Size?)Size.Small);
                content.AddComponentParameter(34, "Spin", true);
                content.AddComponentParameter(35, "Fill", Fill.Solid);
                content.AddComponentParameter(36, "Class", "text-gray-700 ml-2");
                content.CloseComponent();
            }

            content.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        builder.AddMarkupContent(37, "\n    ");
        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "flex items-center text-base gap-x-2 mt-4 text-gray-700");
        builder.OpenComponent<Icon>(40);
        builder.AddComponentParameter(41, "Type", IconType.InfoCircle);
        builder.AddComponentParameter(42, "Size", (Size?)Size.Medium);
        builder.CloseComponent();
        // This hint stays visible regardless of _termsRead or _hasConfirmed.
        builder.AddMarkupContent(43, "\n        You will be able to click \"Accept\" once all terms are viewed.\n    ");
        builder.CloseElement();

        builder.CloseElement();
    }
}
