/*
 * Handles a request to create wallet sub-accounts under a parent account through the transactions
 * service. For each new wallet it creates an account, adapts the returned record to the local
 * Account model and dispatches a credential request holding that wallet's blockchain address. It
 * then starts imports for the wallets to sync, dispatches the created children to the store and
 * completes the request's Result with true. API, cancellation and HTTP failures become an
 * ApiException, which goes to the error handler and then to OnError; OnError dispatches the
 * failure action and completes Result with false.
 */
using System.Collections.Immutable;
using DorvoVan.Common.Enums;
using DorvoVan.UI.API.Clients.Abstractions;
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Services.IndividualProvider;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Infrastructure.Effects;
using DorvoVan.UI.State.Services;
using Fluxor;
using CredentialToken = DorvoVan.UI.State.Features.Global.Platforms.Models.CredentialToken;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateWalletSubAccounts;

public class CreateWalletSubAccountsEffect : IApiEffect<CreateWalletSubAccountsActionRequest>, IEffect
{
	private readonly IIndividualProvider _individualProvider;
	private readonly TransactionsServiceClient _txClient;
	private readonly IAdapter<Account, CryptoPlatformAccountDTO> _adapter;
	private readonly IImportUtils _importUtils;
	private IApiRequestErrorHandler _apiRequestErrorHandler;

	public CreateWalletSubAccountsEffect(
		IIndividualProvider individualProvider,
		TransactionsServiceClient txClient,
		IAdapter<Account, CryptoPlatformAccountDTO> adapter,
		IImportUtils importUtils,
		IApiRequestErrorHandler apiRequestErrorHandler)
	{
		_individualProvider = individualProvider;
		_txClient = txClient;
		_adapter = adapter;
		_importUtils = importUtils;
		_apiRequestErrorHandler = apiRequestErrorHandler;
	}

	public async Task HandleRequestAsync(
		CreateWalletSubAccountsActionRequest action,
		IDispatcher dispatcher)
	{
		// The individual id is fetched once and used for every create call in the loop.
		var individualId = await _individualProvider.GetIndividualId();

		var childAccounts = new List<Account>();
		// Accounts are created one at a time, in order. If a call throws, the loop stops: children
		// created before it already have their credential requests dispatched, but the store
		// action below is not sent.
		foreach (var (platformId, address) in action.NewWallets)
		{
			var createRequest = new CreateAccountCommand
			{
				PlatformId = platformId,
				ParentAccountId = action.ParentAccountId,
			};

			var child = await _txClient.CreateAccountAsync(
				individualId,
				createRequest);
			childAccounts.Add(_adapter.ToLocal(child));

			// The credential request is dispatched without awaiting its Result, so a failure to
			// store the address does not change this effect's outcome.
			dispatcher.Dispatch(new CreateCredentialTokenActionRequest
			{
				AccountId = child.Id,
				ImportMethod = ImportMethodType.Blockchain,
				ImportStartDate = action.ImportStartDate,
				CredentialTokens =
				[
					new CredentialToken
					{
						Key = CredentialTokenKeys.BlockchainAddress.ToDescriptionString(),
						Value = address,
					},
				],
			});
		}

		foreach (var id in action.SyncWallets)
		{
			// Start sync but don't await it
			_importUtils.StartBlockchainImport(id);
		}

		// This is reached only after every create call has succeeded. The reducer then appends
		// these children to the parent and marks the parent Loaded.
		dispatcher.Dispatch(new CreateWalletSubAccountsAction
		{
			ParentAccountId = action.ParentAccountId,
			ChildAccounts = childAccounts.ToImmutableList(),
		});

		action.Result.TrySetResult(true);
	}

	public ValueTask OnError(
		ApiException ex,
		bool wasErrorCodeHandled,
		CreateWalletSubAccountsActionRequest action,
		IDispatcher dispatcher)
	{
		// The failure action lets its reducer set the parent back to Loaded, which ends the
		// Loading state set when the request was dispatched.
		dispatcher.Dispatch(new CreateWalletSubAccountsRequestFailedAction
		{
			ParentAccountId = action.ParentAccountId,
		});
		action.Result.TrySetResult(false);

		return ValueTask.CompletedTask;
	}

	bool IEffect.ShouldReactToAction(object action)
	{
		return action is CreateWalletSubAccountsActionRequest;
	}

	async Task IEffect.HandleAsync(object action, IDispatcher dispatcher)
	{
		ApiException apiException;
		try
		{
			await HandleRequestAsync((CreateWalletSubAccountsActionRequest)action, dispatcher);
		}
		catch (ApiException ex)
		{
			apiException = ex;
			var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
			await ((IApiEffect<CreateWalletSubAccountsActionRequest>)this).OnError(
				apiException,
				handled,
				(CreateWalletSubAccountsActionRequest)action,
				dispatcher);
		}
		catch (TaskCanceledException ex)
		{
			// A cancellation caused by a timeout maps to status 408; any other cancellation maps
			// to 499.
			var timedOut = ex.InnerException is TimeoutException;
			apiException = new ApiException(ex.Message, timedOut ? 408 : 499, ex);
			var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
			await ((IApiEffect<CreateWalletSubAccountsActionRequest>)this).OnError(
				apiException,
				handled,
				(CreateWalletSubAccountsActionRequest)action,
				dispatcher);
		}
		catch (HttpRequestException ex)
		{
			// HTTP transport failures are reported with status 500.
			apiException = new ApiException(ex.Message, 500, ex);
			var handled = await _apiRequestErrorHandler.TryHandleError(apiException, false);
			await ((IApiEffect<CreateWalletSubAccountsActionRequest>)this).OnError(
				apiException,
				handled,
				(CreateWalletSubAccountsActionRequest)action,
				dispatcher);
		}
		catch (Exception ex)
		{
			((CreateWalletSubAccountsActionRequest)action).Result?.TrySetException(ex);
			// Other exceptions fault the Result so that an awaiting caller sees them, and then
			// they are rethrown; the failure action is not dispatched for them.
			throw;
		}
	}
}
