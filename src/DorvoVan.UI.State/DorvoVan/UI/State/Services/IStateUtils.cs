/*
 * Lookups that link transactions, records and accounts to platforms, accounts and blockchains.
 */
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Services;

public interface IStateUtils
{
    IReadOnlyList<Platform> GetPlatformsForTransaction(Transaction transaction);
    IEnumerable<Features.Individual.Accounts.Core.Models.Account> GetAccountsForTransaction(Transaction transaction);
    /// <summary>
    /// The nullable return type lets callers see that no platform matched.
    /// </summary>
    Platform? GetPlatformForAccount(Guid accountId);
    /// <summary>
    /// This also returns nullable, so a record may have no blockchain.
    /// </summary>
    Features.Global.Assets.Enums.Blockchain? GetBlockchainPlatformForRecord(TransactionRecord record);
}
