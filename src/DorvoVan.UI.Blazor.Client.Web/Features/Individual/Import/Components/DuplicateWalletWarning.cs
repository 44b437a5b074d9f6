/*
 * Decides whether Address already belongs to an account on the same blockchain platform. It first
 * collects the account ids whose loaded credentials carry a token equal to the address. It then
 * looks up each of those accounts and compares its platform with BlockchainPlatformId.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components
{
	public partial class DuplicateWalletWarning : StatefulComponent
	{
		[Inject] public required IStateLoader<DorvoVan.UI.State.Features.Individual.Accounts.Core.Store.AccountsState> AccountsState { get; set; }
		[Parameter] public required string Address { get; set; }
		[Parameter] public int? BlockchainPlatformId { get; set; }
		[Parameter] public string? Class { get; set; }

		private bool IsDuplicateWalletAddress()
		{
			// With no address or no platform there is nothing to compare, so this counts as not a
			// duplicate.
			if (string.IsNullOrEmpty(Address) || BlockchainPlatformId == null) return false;

			// Skips credentials that are still saving or have no loaded value. Tokens match
			// ignoring case, so "0xAB" matches an Address of "0xab".
			var accountsWithAddress = AccountsState.Value.CredentialsByAccount
				.Where(x => x.Value.Saving == false && x.Value.Value?.CredentialTokens.Any(token => 
					string.Equals(token.Value, Address, StringComparison.OrdinalIgnoreCase)) == true)
				.Select(x => x.Key)
				.ToList();

			if (accountsWithAddress.Count == 0) return false;

			// An id that has credentials but no entry in Accounts is skipped, not treated as a
			// match. The first account whose PlatformId equals BlockchainPlatformId ends the
			// search with true.
			foreach (var accountId in accountsWithAddress)
			{
				if (AccountsState.Value.Accounts.TryGetValue(accountId, out var account) &&
					account.PlatformId == BlockchainPlatformId)
				{
					return true;
				}
			}

			return false;
		}
	}
}
