/*
 * Registers the accounts state slice with Fluxor, starting from an empty state.
 */
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;

public class AccountsFeature : Feature<AccountsState>
{
    public override string GetName() => "Individual - Accounts - Core";

    protected override AccountsState GetInitialState() => AccountsState.Empty;
}
