/*
 * Handles a shared-symbol-setting validation error event by showing its message to the user as a
 * warning snackbar. It changes no state.
 */
using System.Threading.Tasks;
using DorvoVan.Messaging.TransactionsService.Events;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Realtime;
using DorvoVan.UI.Common.Enums;
using Fluxor;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Realtime.Handlers;

public class CreateSharedSymbolSettingErrorHandler : ICreateSharedSymbolSettingErrorHandler
{
    private ISnackbarService _snackbarService;

    public CreateSharedSymbolSettingErrorHandler(ISnackbarService snackbarService)
    {
        _snackbarService = snackbarService;
    }

    /// <summary>
    /// The dispatcher goes unused; the work finishes synchronously, so a completed task is
    /// returned.
    /// </summary>
    public Task OnEventReceived(CreateSharedSymbolSettingValidationError @event, IDispatcher dispatcher)
    {
        _snackbarService.Add(@event.ErrorMessage, DisplayType.Warning, true);
        return Task.CompletedTask;
    }
}
