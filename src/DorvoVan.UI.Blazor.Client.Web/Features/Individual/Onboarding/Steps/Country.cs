/*
 * Builds the country and currency onboarding step by hand with a RenderTreeBuilder, with no Razor
 * markup. A centred container holds a title, a short description and a ContentLoader. The loader
 * switches to CountryStepForm based on the loading value of the injected options state.
 * RequestCountryIntegration is added as a sibling after that container, at the top level of the
 * output.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Countries.RequestCountryIntegration;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Components;
using DorvoVan.UI.Blazor.Components.Common.ContentLoading;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Transit.Common.Requests.Individual.Billing.CalculateTax;
using DorvoVan.UI.Transit.Common.Results.Individual.Billing.CalculateTax;
using FluentValidation.TestHelper;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Logging;
using Guid = System.Guid;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Steps;

/// <summary>
/// Onboarding step where the user picks a country and currency. The heading is always shown, and
/// the form waits for the options state.
/// </summary>
public class Country : StatefulComponent
{
    #region Properties
    /// <summary>
    /// Read only inside BuildRenderTree. The form switch therefore reflects the loading value as of
    /// the most recent render.
    /// </summary>
    [Inject] public IStateLoader<OptionsState> OptionsState { get; set; } = null!;
    #endregion

    /// <summary>
    /// Sequence numbers are fixed literals, one per source position, and rise through the method.
    /// Blazor diffs frames by these numbers, so an edit must keep them unique and in order rather
    /// than renumbering them from a runtime count.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "mx-auto my-auto p-8");

            {
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "mb-10 max-w-5xl text-center");

                {
                    __builder.OpenElement(4, "h1");
                    __builder.AddAttribute(5, "class", "mb-2.5 text-3xl text-gray-950 font-bold");
                    __builder.AddMarkupContent(6, "Select your country & currency");
                    __builder.CloseElement();
                }

                // Whitespace frames like this only keep the spacing between elements and carry no
                // content.
                __builder.AddMarkupContent(7, "\n        ");

                {
                    __builder.OpenElement(8, "div");
                    __builder.AddAttribute(9, "class", "mb-2.5 text-lg text-gray-800 font-normal");
                    __builder.AddMarkupContent(10, "\n            We use this to determine the tax rules for your report and to calculate your gains and losses.\n        ");
                    __builder.CloseElement();
                }

                // Closes the title block. Every OpenElement must be matched by a CloseElement in
                // reverse order, or later frames nest under the wrong parent.
                __builder.CloseElement();
            }

            __builder.AddMarkupContent(11, "\n    ");

            {
                __builder.OpenComponent<ContentLoader>(12);
                // The form renders only once options have fully loaded. Any other loading value
                // leaves ContentLoader showing its own non-loaded content, so CountryStepForm
                // never sees partial options.
                __builder.AddComponentParameter(13, "LoadedExpression", OptionsState.Value.LoadingValue == LoadingValue.Loaded);
                // CountryStepForm gets no parameters here, so it must get its data elsewhere. The
                // fragment builds it only when ContentLoader invokes it.
                __builder.AddComponentParameter(14, "LoadedContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<CountryStepForm>(15);
                    __builder2.CloseComponent();
                }
                ));
                // Ends the ContentLoader component before the outer div is closed below.
                __builder.CloseComponent();
            }

            __builder.CloseElement();
        }

        __builder.AddMarkupContent(16, "\n\n");

        {
            // This sits outside the centered container and the loader, so it renders even while
            // options are still loading.
            __builder.OpenComponent<RequestCountryIntegration>(17);
            __builder.CloseComponent();
        }
    }
}
