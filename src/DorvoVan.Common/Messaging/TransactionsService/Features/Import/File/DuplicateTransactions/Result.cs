/*
 * The user's chosen action in reply to the duplicate-transactions payload.
 */
namespace DorvoVan.Messaging.TransactionsService.Features.Import.File.DuplicateTransactions;

public record Result(DuplicateTransactionsResultAction Action);
