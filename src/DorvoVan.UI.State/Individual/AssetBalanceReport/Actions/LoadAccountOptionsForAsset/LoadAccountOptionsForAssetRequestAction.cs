/*
 * Loads the IDs of the accounts that hold a given asset. The request action sets the
 * account-options loading value to Loading. The effect then finds the current individual, asks the
 * report service for that asset's wallet breakdown and dispatches the resulting IDs. A second
 * reducer stores those IDs per asset and marks loading done. Transport failures are turned into an
 * ApiException and passed to the shared error handler.
 */
using System.Collections.Immutable;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Store;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Infrastructure.Effects;
using Fluxor;
using DorvoVan.UI.API.Clients.ReportService;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadAccountOptionsForAsset;

public record LoadAccountOptionsForAssetRequestAction(string AssetId);

public record LoadAccountOptionsForAsset(string AssetId, ImmutableList<Guid> AccountIds);

public class LoadAccountOptionsForAssetEffect(
    IIndividualProvider individualProvider,
    ReportServiceClient client,
    IApiRequestErrorHandler apiRequestErrorHandler
) : IApiEffect<LoadAccountOptionsForAssetRequestAction>, IEffect
{
    public async Task HandleRequestAsync(LoadAccountOptionsForAssetRequestAction action, IDispatcher dispatcher)
    {
        // The two awaits run in sequence because the individual ID must be known before the
        // breakdown can be requested.
        var individualId = await individualProvider.GetIndividualId();
        var holdingsWalletBreakdown = await client.GetAssetHoldingsWalletBreakdownAsync(individualId, action.AssetId);

        // Account IDs keep the order of the breakdown entries and are not deduplicated, so entries
        // for accounts A, B, A give [A, B, A].
        dispatcher.Dispatch(
            new LoadAccountOptionsForAsset(action.AssetId,
                holdingsWalletBreakdown.Entries.Select(e => e.PlatformAccountId).ToImmutableList())
        );
    }

    /// <summary>
    /// Only the request action passes this filter, so the cast in HandleAsync succeeds for every
    /// action Fluxor routes here.
    /// </summary>
    bool IEffect.ShouldReactToAction(object action) => action is LoadAccountOptionsForAssetRequestAction;

    async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
    {
        var requestAction = (LoadAccountOptionsForAssetRequestAction)action;
        ApiException apiException;

        try
        {
            await HandleRequestAsync(requestAction, dispatcher);
            return;
        }
        catch (ApiException exception)
        {
            apiException = exception;
        }
        catch (TaskCanceledException exception)
        {
            // A cancellation caused by a timeout becomes 408, and any other cancellation becomes
            // 499. Exception types other than these three are not caught and propagate to the
            // caller.
            var statusCode = exception.InnerException is TimeoutException ? 408 : 499;
            apiException = new ApiException(exception.Message, statusCode, exception);
        }
        catch (HttpRequestException exception)
        {
            apiException = new ApiException(exception.Message, 500, exception);
        }

        var handled = await apiRequestErrorHandler.TryHandleError(apiException, false);
        // OnError is not declared on this class, so it is reached through a reference typed as the
        // interface.
        IApiEffect<LoadAccountOptionsForAssetRequestAction> apiEffect = this;
        await apiEffect.OnError(apiException, handled, requestAction, dispatcher);
    }
}

/// <summary>
/// SetItem replaces any earlier list stored for the same asset ID rather than merging with it.
/// </summary>
public class LoadAccountOptionsForAssetReducer : Reducer<AssetBalanceReportState, LoadAccountOptionsForAsset>
{
    public override AssetBalanceReportState Reduce(
        AssetBalanceReportState state,
        LoadAccountOptionsForAsset action
    ) =>
        state with
        {
            AccountIdsForAssetId = state.AccountIdsForAssetId.SetItem(action.AssetId, action.AccountIds),
            AccountOptionsLoadingValue = DorvoVan.UI.State.Infrastructure.Loading.Models.LoadingValue.Loaded
        };
}

public class LoadAccountOptionsForAssetRequestReducer
    : Reducer<AssetBalanceReportState, LoadAccountOptionsForAssetRequestAction>
{
    public override AssetBalanceReportState Reduce(
        AssetBalanceReportState state,
        LoadAccountOptionsForAssetRequestAction action
    ) =>
        state with
        {
            AccountOptionsLoadingValue = DorvoVan.UI.State.Infrastructure.Loading.Models.LoadingValue.Loading
        };
}
