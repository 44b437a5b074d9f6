using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Components;

/// <summary>
/// Component that displays a dummy invite, used as a placeholder until the real invite is loaded. 
/// </summary>
public partial class InvitePlaceholder : ComponentBase
{
    /// <summary>
    /// Number of skeleton rows rendered while invites load; zero or a negative value renders none.
    /// </summary>
    [Parameter] public int PlaceholderCount { get; set; } = 5;
}
