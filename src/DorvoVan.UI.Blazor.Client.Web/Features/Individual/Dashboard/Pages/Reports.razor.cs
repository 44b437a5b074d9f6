/*
 * Page routed at /individual/reports under the individual layout. It takes Partner and
 * PartnerToken from the query string and has IRouting injected for its markup.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Pages;

[Route("/individual/reports")]
[Layout(typeof(IndividualLayout))]
public partial class Reports : StatefulComponent
{
    [Inject] public IRouting Routing { get; set; } = null!;

    [Parameter] [SupplyParameterFromQuery] public string? Partner { get; set; }

    [Parameter] [SupplyParameterFromQuery] public string? PartnerToken { get; set; }
}
