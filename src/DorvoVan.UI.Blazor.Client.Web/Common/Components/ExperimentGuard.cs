/*
 * Renders its child content only after the individual state has loaded and at least one listed
 * experiment applies. If none applies, it renders RedirectToLogin instead. While the state is not
 * loaded yet, it renders nothing at all.
 */
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Components;

public class ExperimentGuard : StatefulComponent
{
    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Parameter]
    public required IEnumerable<string> Experiments { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (IndividualState.Value.LoadingValue == LoadingValue.Loaded)
        {
            // Any passes each experiment name to IsPartOfExperiment and stops at the first true
            // result. An empty Experiments list always leads to the redirect.
            if (Experiments.Any(IndividualState.Value.IsPartOfExperiment))
            {
                __builder.AddContent(0, ChildContent);
            }
            else
            {
                __builder.OpenComponent<RedirectToLogin>(1);
                __builder.CloseComponent();
            }
        }
    }
}
