/*
 * Handles the duplicate-file import step. It deserializes the Context, asks the user through
 * DuplicateFileModal whether to go on, and returns a serialized Result for a yes or throws
 * OperationCanceledException for a no.
 */
using System.Text.Json;

using DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateFile;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.File.DuplicateFile;

public class DuplicateFileHandler(IModalService modalService) : IImportFeatureHandler
{
    private readonly IModalService _modalService = modalService;

    public ImportFeatureType Type => ImportFeatureType.DuplicateFile;

    public async Task<string> GetResultAsync(ImportFeature feature)
    {
        var context = JsonSerializer.Deserialize<Context>(feature.ContextPayload)
                      ?? throw new InvalidOperationException($"Unable deserialize '{typeof(Context)}'");

        // The modal's bool result is the whole answer: true means continue.
        var result = await _modalService.Show<DuplicateFileModal, Context, bool>(context, new ModalOptions()
        {
            DisableAutoClose = true
        });

        // A false result, whether from the Cancel button or from closing the modal, ends the
        // import step.
        if (!result)
        {
            throw new OperationCanceledException(Constants.UserCancelledMessage);
        }

        // At this point result is always true, so the payload sent back always carries true.
        return JsonSerializer.Serialize(new Result(result));
    }
}
