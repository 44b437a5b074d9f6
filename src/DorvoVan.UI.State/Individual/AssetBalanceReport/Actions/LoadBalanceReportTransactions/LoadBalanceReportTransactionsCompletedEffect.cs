/*
 * Reacts to the balance report transactions action by dispatching a LoadBalancesRequest for the
 * loaded transaction ids and the first asset in the filter. It stops early when balance entries
 * were not asked for or no asset filter is set. The platform account sent with the request comes
 * from the account filter, preferring an account that has child accounts in AccountsState when
 * several are selected.
 */
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalances;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.AssetBalanceReport.Actions.LoadBalanceReportTransactions;

public class LoadBalanceReportTransactionsCompletedEffect(IState<AccountsState> accountsState) : Effect<LoadBalanceReportTransactionsAction>
{
    private readonly IState<AccountsState> _accountsState = accountsState;

    public override Task HandleAsync(LoadBalanceReportTransactionsAction action, IDispatcher dispatcher)
    {
        if (!action.LoadBalanceReportEntries)
        {
            return Task.CompletedTask;
        }

        // Each null-conditional step yields null for a missing filter, asset set or empty set,
        // which the check below turns into a no-op.
        var assetId = action.TransactionFilters?.Assets?.Values?.FirstOrDefault();
        if (assetId is null)
        {
            return Task.CompletedTask;
        }

        dispatcher.Dispatch(
            new LoadBalancesRequest(
                action.TransactionIds,
                assetId,
                GetPlatformAccountId(action.TransactionFilters)
            )
        );

        return Task.CompletedTask;
    }

    private Guid? GetPlatformAccountId(Transactions.Models.TransactionFilters? filters)
    {
            var accountIds = filters?.Accounts?.Values ?? ImmutableHashSet<Guid>.Empty;

            // Example: with filter {A, B} where only B has child accounts, B is returned; if
            // neither has any, the set's first element is returned; a null or empty filter gives
            // null.
            return accountIds.Count switch
            {
                0 => null,
                1 => accountIds.First(),
                _ =>
                    accountIds.FirstOrDefault(id =>
                        _accountsState.Value.Accounts.TryGetValue(id, out var account)
                        && account.ChildAccountIds.Any()
                    ) is var id && id != default
                        ? id
                        : accountIds.First()
            };
        }
}
