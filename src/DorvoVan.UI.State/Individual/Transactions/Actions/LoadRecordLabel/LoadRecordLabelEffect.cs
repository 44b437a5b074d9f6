/*
 * Resolves the label for a transaction record's address and reports the outcome through Fluxor
 * actions. It first asks the transactions service for the individual's own wallet labels. Only if
 * that yields nothing does it fall back to the blockchain importer service. A single label becomes
 * a LoadRecordLabelAction; an empty address, an empty first lookup with a null fallback, or an API
 * failure becomes a LoadRecordLabelRequestFailedAction. Both lookup helpers turn any exception
 * into null. HandleAsync wraps the whole request so timeouts, cancellations and HTTP errors are
 * converted to ApiException, passed to the shared error handler, then to OnError.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.BlockchainImporterService;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.API.Clients.Abstractions;
using Fluxor;
using Microsoft.Extensions.Logging;

using AddressLabel = DorvoVan.UI.State.Features.Individual.Transactions.Models.AddressLabel;
using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.LoadRecordLabel;

/// <summary>
/// The two adapters map each service's label type onto the local AddressLabel model.
/// </summary>
public class LoadRecordLabelEffect(
    IIndividualProvider individualProvider,
    BlockchainImporterServiceClient blockchainClient,
    TransactionsServiceClient transactionClient,
    IAdapter<AddressLabel, DorvoVan.UI.API.Clients.BlockchainImporterService.AddressLabel> blockchainAdapter,
    IAdapter<AddressLabel, GetIndividualWalletLabelResponse> transactionAdapter,
    ILogger<LoadRecordLabelEffect> logger,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<LoadRecordLabelRequestAction>
{
    /// <summary>
    /// Either dispatches exactly one result action, or, when several labels match, only logs.
    /// </summary>
    public async Task HandleRequestAsync(LoadRecordLabelRequestAction action, IDispatcher dispatcher)
    {
        // A record without an address cannot be looked up, so it is failed at once and no service
        // call is made.
        if (string.IsNullOrEmpty(action.Record.Address))
        {
            dispatcher.Dispatch(new LoadRecordLabelRequestFailedAction
            {
                Record = action.Record,
                Blockchain = action.Blockchain
            });
            return;
        }
        // The state enum is cast by numeric value, so it must share its numbering with the
        // service's Blockchain enum; the same holds for the fallback cast.
        var blockchainAddressLabels = await GetTransactionAddressLabel(
            action.Record.Address,
            (DorvoVan.UI.API.Clients.TransactionsService.Blockchain)action.Blockchain
            );
        // A null result (the helper caught an exception) and an empty set both fall through to the
        // importer lookup.
        if (blockchainAddressLabels?.Any() == true)
        {
            // Example: one label for the address is dispatched as is.
            if (blockchainAddressLabels.Count == 1)
            {
                dispatcher.Dispatch(new LoadRecordLabelAction
                {
                    AddressLabel = blockchainAddressLabels.First(),
                });
            }
            else
            {
                // With two or more labels nothing is dispatched, so the state entry keeps the
                // Loading value set by LoadRecordLabelRequestReducer.
                logger.LogWarning("Multiple address labels found for address/blockchain combination {Address} {Blockchain}", action.Record.Address, action.Blockchain);
            }
        }
        else
        {
            // The fallback is reached only when the individual's own wallet labels gave nothing.
            var transactionAddressLabel = await GetBlockchainAddressLabel(
                (DorvoVan.UI.API.Clients.BlockchainImporterService.Blockchain)action.Blockchain, action.Record.Address);
            if (transactionAddressLabel is null)
            {
                dispatcher.Dispatch(new LoadRecordLabelRequestFailedAction
                {
                    Record = action.Record,
                    Blockchain = action.Blockchain
                });
            }
            else
            {
                dispatcher.Dispatch(new LoadRecordLabelAction
                {
                    AddressLabel = transactionAddressLabel,
                });
            }
        }
    }

    /// <summary>
    /// Returns null instead of throwing for any failure, including API and network errors.
    /// </summary>
    private async Task<AddressLabel?> GetBlockchainAddressLabel(DorvoVan.UI.API.Clients.BlockchainImporterService.Blockchain blockchainId, string address)
    {
        try
        {
            var blockchainLabel = await blockchainClient.GetLabelAsync(blockchainId, address);
            return blockchainAdapter.ToLocal(blockchainLabel);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Needs the current individual's id before it can query that individual's wallet labels.
    /// </summary>
    private async Task<ISet<AddressLabel>?> GetTransactionAddressLabel(string address, DorvoVan.UI.API.Clients.TransactionsService.Blockchain? blockchain)
    {
        try
        {
            var individualId = await individualProvider.GetIndividualId();
            var response = await transactionClient.GetIndividualWalletLabelAsync(individualId, address, blockchain);
            // The hash set collapses adapted labels that compare equal, so the Count check in
            // HandleRequestAsync sees distinct labels only.
            return response.Select(o => transactionAdapter.ToLocal(o)).ToImmutableHashSet();
        }
        catch
        {
            return null;
        }
    }


    /// <summary>
    /// Called after the shared error handler has run; it always reports failure so the state can
    /// settle whether or not the error code was handled.
    /// </summary>
    public ValueTask OnError(ApiException ex, bool wasErrorCodeHandled, LoadRecordLabelRequestAction action, IDispatcher dispatcher)
    {
        dispatcher.Dispatch(
            new LoadRecordLabelRequestFailedAction
            {
                Record = action.Record,
                Blockchain = action.Blockchain,
            });
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Fluxor routes every dispatched action here; only LoadRecordLabelRequestAction triggers the
    /// effect.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action)
    {
        return action is LoadRecordLabelRequestAction;
    }

    /// <summary>
    /// Each catch converts its exception to ApiException and runs the same two steps: the shared
    /// handler first, then OnError.
    /// </summary>
    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        try
        {
            await HandleRequestAsync((LoadRecordLabelRequestAction)action, dispatcher);
        }
        catch (ApiException ex)
        {
            var handled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LoadRecordLabelRequestAction)action, dispatcher);
        }
        catch (TaskCanceledException canceled)
        {
            // A cancellation caused by a timeout is reported as 408, and any other cancellation as
            // 499.
            var isTimeout = canceled.InnerException is TimeoutException;
            var ex = new ApiException(canceled.Message, isTimeout ? 408 : 499, canceled);
            var handled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LoadRecordLabelRequestAction)action, dispatcher);
        }
        catch (HttpRequestException requestException)
        {
            // Transport failures carry no status code, so they are reported as 500.
            var ex = new ApiException(requestException.Message, 500, requestException);
            var handled = await apiRequestErrorHandler.TryHandleError(ex, false);
            await OnError(ex, handled, (LoadRecordLabelRequestAction)action, dispatcher);
        }
    }
}
