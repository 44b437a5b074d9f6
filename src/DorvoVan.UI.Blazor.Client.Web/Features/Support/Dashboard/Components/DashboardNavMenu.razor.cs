using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Components;

public partial class DashboardNavMenu : ComponentBase
{
}
