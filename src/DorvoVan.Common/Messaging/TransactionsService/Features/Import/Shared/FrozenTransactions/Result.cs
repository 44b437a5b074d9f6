/*
 * The user's answer to frozen transactions: cancel, or skip them.
 */
namespace DorvoVan.Messaging.TransactionsService.Features.Import.Shared.FrozenTransactions;

public record Result(FrozenTransactionsResultAction Action);
