/*
 * Runs one step of an import that is awaiting a response. It passes the updated token to the
 * store, fetches the token's import features and takes the oldest incomplete one. It then asks the
 * feature handler registered for that feature's type for a result and sends it back tagged with
 * the event's version. Any exception in that sequence ends the import through the client, as
 * Canceled for an OperationCanceledException and as Error otherwise, with errors also sent to
 * Sentry. A failure to end the import is only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Abstractions;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions.UpdateImportToken;
using DorvoVan.UI.State.Features.Individual.Import.Core.Realtime;
using Fluxor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Sentry;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Handlers;

public class AwaitingResponseHandler(
        IEnumerable<IImportFeatureHandler> featureHandlers,
        ILogger<AwaitingResponseHandler> logger,
        TransactionsServiceClient client) : ITokenUpdatedHandler
{
    private readonly IEnumerable<IImportFeatureHandler> _featureHandlers = featureHandlers;
    private readonly ILogger _logger = logger;
    private readonly TransactionsServiceClient _client = client;

    public DorvoVan.Messaging.TransactionsService.Enums.ImportState State { get; } = DorvoVan.Messaging.TransactionsService.Enums.ImportState.AwaitingResponse;

    public IEnumerable<string> RouteDenyList => [];

    public async Task OnEventReceived(DorvoVan.Messaging.TransactionsService.Events.ImportTokenUpdated @event, IDispatcher dispatcher)
    {
        _logger.LogInformation($"Processing '{nameof(DorvoVan.Messaging.TransactionsService.Enums.ImportState.AwaitingResponse)}' event for import token '{@event.ImportTokenId}'");

        var individualId = @event.IndividualId;
        var importTokenId = @event.ImportTokenId;

        // Dispatched before the try block, so the store takes the new token state even when the
        // feature step below fails.
        dispatcher.Dispatch(new UpdateImportTokenAction(@event));

        try
        {
            var features = await _client.GetImportFeaturesAsync(individualId, importTokenId);

            // All returns true for an empty list as well, so a token with no features also throws
            // here and ends the import as Error.
            if (features.All(o => o.IsComplete))
            {
                throw new InvalidOperationException("Unexpected state for 'AwaitingResponseHandler', all features are complete");
            }

            // The oldest by Created wins: with features created at times 1 (complete), 2 and 3
            // (both incomplete), the one at 2 is chosen.
            var feature = features.OrderBy(o => o.Created).First(o => !o.IsComplete);

            // SingleOrDefault also throws when two registered handlers share a type, and that ends
            // the import as Error just like a missing handler.
            var featureHandler = _featureHandlers.SingleOrDefault(o => o.Type == feature.FeatureType) ?? throw new InvalidOperationException($"Unable to resolve feature handler for '{feature.FeatureType}'");

            var payload = await featureHandler.GetResultAsync(feature);

            var command = new UpdateImportFeatureCommand
            {
                Payload = payload,
                ImportTokenVersion = @event.Version,
            };

            await _client.UpdateImportFeatureAsync(individualId, importTokenId, feature.Id, command);
        }
        catch (Exception e)
        {
            var endReason = e is OperationCanceledException ? EndImportReason.Canceled : EndImportReason.Error;
            
            if (endReason == EndImportReason.Error)
            {
                e.Data.TryAdd("Token Updated Event", @event);
                SentrySdk.CaptureException(e);
            }

            try
            {
                await _client.EndImportAsync(individualId, importTokenId, endReason, @event.Version);
            }
            catch (ApiException se)
            {
                // Only ApiException is caught; any other exception from EndImportAsync leaves this
                // method.
                _logger.LogError(se, "Unable to cancel import");
            }
        }
    }
}
