/*
 * Admin dashboard page served at /admin/dashboard inside AdminLayout, with an IRouting service
 * injected.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Admin;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Admin.Dashboard.Pages;

/// <summary>
/// Admin dashboard page.
/// </summary>
[Route("/admin/dashboard")]
[Layout(typeof(AdminLayout))]
public partial class Dashboard : ComponentBase
{
    /// <summary>
    /// Blazor assigns this after construction, so the default! initializer only silences the
    /// nullable warning until injection runs.
    /// </summary>
    [Inject]
    public IRouting Routing { get; set; } = default!;
}
