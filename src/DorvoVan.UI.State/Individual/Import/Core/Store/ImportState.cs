/*
 * Holds the import screen's immutable state: import history resources and history operations keyed
 * by Guid, the selected account, and the transaction-list fields that ITransactionState requires.
 * Every property is init-only, so a change means building a new instance, for example with a
 * with-expression, and Unload replaces the whole state with a fresh Empty.
 */
using System.Collections.Immutable;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Abstractions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using DorvoVan.UI.State.Infrastructure.Pagination.Models;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Store
{
    public record ImportState : ITransactionState
    {
        public Guid? SelectedAccountId { get; init; }
        /// <summary>
        /// Each Guid key gets its own loading wrapper around a sorted set, so one entry can still
        /// be loading while another is already loaded.
        /// </summary>
        public IImmutableDictionary<Guid, Resource<ImmutableSortedSet<ImportHistory>>> ImportHistory { get; init; } = ImmutableDictionary<Guid, Resource<ImmutableSortedSet<ImportHistory>>>.Empty;
        public IImmutableDictionary<Guid, ImportHistoryOperation> Operations { get; init; } = ImmutableDictionary<Guid, ImportHistoryOperation>.Empty;
        
        /// <summary>
        /// Builds a brand-new Empty state instead of altering this one, so upload progress, sort
        /// direction and page size are discarded too.
        /// </summary>
        public ImportState Unload() => Empty;
        
        /// <summary>
        /// This is a property, so each read builds a new instance. Operations, upload status and
        /// progress, sort direction, page size and request id are not set here and keep their
        /// initializers or defaults: Operations starts empty and PageSize is 50.
        /// </summary>
        public static ImportState Empty => new()
        {
            SelectedAccountId = null,
            ImportHistory = ImmutableDictionary<Guid, Resource<ImmutableSortedSet<ImportHistory>>>.Empty,
            TransactionsListLoadingValue = LoadingValue.Unloaded,
            TransactionIds = ImmutableList<long>.Empty,
            TransactionFilters = null,
            ClientPaginationDetails = null,
            ServerPaginationDetails = null,
        };
        public LoadingValue TransactionsListLoadingValue { get; init; }
        public FileUploadStatus ImportFileUploadStatus { get; init; }
        public int ImportFileUploadProgress { get; init; }
        public IImmutableList<long> TransactionIds { get; init; } = ImmutableList<long>.Empty;
        public SortDirection SortDirection { get; init; }
        /// <summary>
        /// Stays at 50 unless a caller sets it, and Empty does not set it.
        /// </summary>
        public int PageSize { get; init; } = 50;
        public TransactionFilters? TransactionFilters { get; init; }
        public ClientPaginationDetails? ClientPaginationDetails { get; init; }
        public ServerPaginationDetails? ServerPaginationDetails { get; init; }
        
        public Guid CurrentRequestId { get; init; }
    }
}
