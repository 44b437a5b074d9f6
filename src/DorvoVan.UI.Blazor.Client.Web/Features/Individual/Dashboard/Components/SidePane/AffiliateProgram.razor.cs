/*
 * Side-pane component whose only behaviour is opening the affiliate program modal full screen with
 * its header hidden, through the injected modal service.
 */
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate;
using Microsoft.AspNetCore.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.SidePane;

public partial class AffiliateProgram : StatefulComponent
{
    [Inject]
    public required IModalService ModalService { get; set; }

    private async Task OpenAffiliateProgramModal()
    {
        // The modal's bool result is awaited but not used, so this method finishes only once the
        // modal has produced its result.
        await ModalService.Show<AffiliateProgramModal, bool>(DefaultOptions.FullScreenHideHeader);
    }
}
