/*
 * Converts account DTOs from the transactions service into local Account records, delegating the
 * nested last import token to an injected token adapter. The conversion runs in one direction
 * only, from remote to local.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using ImportToken = DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportToken;
using RemoteImportToken = DorvoVan.UI.API.Clients.TransactionsService.ImportToken;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Adapters;

public class AccountAdapter : IAdapter<Models.Account, CryptoPlatformAccountDTO> {
	private readonly IAdapter<ImportToken, RemoteImportToken> _importTokenAdapter;

	public AccountAdapter(IAdapter<ImportToken, RemoteImportToken> importTokenAdapter) {
		_importTokenAdapter = importTokenAdapter;
	}

	/// <summary>
	/// Accounts built here are marked Loaded, while ChildAccountIds keeps its empty default and
	/// OAuthImportAuthUrl stays null.
	/// </summary>
	public Models.Account ToLocal(CryptoPlatformAccountDTO remote)
		=> new() {
			Id = remote.Id,
			Name = remote.DisplayName,
			PlatformId = remote.PlatformId,
			Created = remote.Created,
			LoadingValue = LoadingValue.Loaded,
			ParentAccountId = remote.ParentAccountId,
			LastImportToken = remote.LastImportToken is not null ? _importTokenAdapter.ToLocal(remote.LastImportToken) : null
		};

	/// <summary>
	/// Local accounts are never sent back, so this direction throws NotSupportedException.
	/// </summary>
	public CryptoPlatformAccountDTO ToRemote(Models.Account local) {
		throw new NotSupportedException();
	}
}
