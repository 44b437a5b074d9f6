/*
 * Handles the automatic-filter import step. It deserializes the server's Context, shows
 * AutomaticFilterModal and waits for the user's choice. A chosen start and end are serialized into
 * the Result JSON returned to the import flow, and a cancel becomes an OperationCanceledException.
 */
using System.Text.Json;

using DorvoVan.Messaging.TransactionsService.Features.Import.Automatic.Filter;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Automatic.Filter;

public class AutomaticFilterHandler(IModalService modalService) : IImportFeatureHandler
{
    private readonly IModalService _modalService = modalService;

    public ImportFeatureType Type => ImportFeatureType.AutomaticFilter;

    public async Task<string> GetResultAsync(ImportFeature feature)
    {
        // A payload that deserializes to null stops the step at once rather than opening the modal
        // with no data.
        var context = JsonSerializer.Deserialize<Context>(feature.ContextPayload)
                      ?? throw new InvalidOperationException($"Unable deserialize '{typeof(Context)}'");

        var result = await _modalService.Show<AutomaticFilterModal, Context, AutomaticFilterResult>(context,
            new ModalOptions()
            {
                Width = "w-72",
                DisableAutoClose = true
            }
        );

        // Covers both a missing result and an explicit cancel, which is what the modal's OnClose
        // produces.
        if (result?.Value is null || result.Cancelled)
        {
            throw new OperationCanceledException(Constants.UserCancelledMessage);
        }

        // Both values are Unix milliseconds, as AutomaticFilterModal builds them from the form.
        return JsonSerializer.Serialize(
            new Result(
                StartingAfter: result.Value.StartingAfter,
                EndingOn: result.Value.EndingOn
            )
        );
    }
}
