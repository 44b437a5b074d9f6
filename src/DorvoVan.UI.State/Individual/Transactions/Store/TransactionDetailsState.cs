/*
 * Immutable store state for individual transaction details. It holds lookups keyed by transaction
 * id for details, taxable data, transactions, expand flags and capital gains breakdowns, plus
 * address labels keyed by address and blockchain. Lookup helpers return a default instead of
 * throwing when a key is missing.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Global.Assets.Enums;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Store;

using Blockchain = DorvoVan.UI.State.Features.Global.Assets.Enums.Blockchain;

public record TransactionDetailsState
{
    public IImmutableDictionary<long, TransactionDetails> TransactionDetails { get; init; }
    public IImmutableDictionary<long, TransactionTaxable> Taxable { get; init; }

    public IImmutableDictionary<long, Transaction> TransactionsById { get; init; }
    public IImmutableDictionary<long, bool> ExpandedByTransactionId { get; init; }
    public IImmutableDictionary<long, CapitalGainsBreakdown> TransactionCapitalGainsBreakdown { get; init; }
    public IImmutableDictionary<(string address, Blockchain blockchainId), AddressLabelResource> AddressLabelByAddress { get; init; }

    /// <summary>
    /// Every dictionary starts empty rather than null, so the lookup helpers can be called on a
    /// fresh state.
    /// </summary>
    public TransactionDetailsState()
    {
        TransactionDetails = ImmutableDictionary<long, TransactionDetails>.Empty;
        Taxable = ImmutableDictionary<long, TransactionTaxable>.Empty;
        TransactionsById = ImmutableDictionary<long, Transaction>.Empty;
        ExpandedByTransactionId = ImmutableDictionary<long, bool>.Empty;
        TransactionCapitalGainsBreakdown = ImmutableDictionary<long, CapitalGainsBreakdown>.Empty;
        AddressLabelByAddress = ImmutableDictionary<(string address, Blockchain blockchainId), AddressLabelResource>.Empty;
    }

    public bool TryGetAddressLabel(TransactionRecord record, Blockchain blockchainId, out AddressLabelResource? addressLabelResource)
    {
        // The address is lowercased before lookup, so only labels stored under lowercase keys can
        // match; a null address looks up the empty string for that blockchain.
        var foundSource = AddressLabelByAddress.TryGetValue((record.Address?.ToLower() ?? "", blockchainId), out var findFromResource);
        addressLabelResource = findFromResource;
        return foundSource;
    }

    public static TransactionDetailsState Empty => new();

    /// <summary>
    /// Returns a new empty instance, because Empty builds a fresh state on each access.
    /// </summary>
    public TransactionDetailsState Unload() => Empty;

    /// <summary>
    /// An id that is missing counts as collapsed, so this returns false rather than throwing.
    /// </summary>
    public bool TransactionIsExpanded(long transactionId)
        => ExpandedByTransactionId.ContainsKey(transactionId) && ExpandedByTransactionId[transactionId];
    
    /// <summary>
    /// A missing id yields a new Transaction, which is not added to the dictionary.
    /// </summary>
    public Transaction GetTransaction(long transactionId) =>
        TransactionsById.ContainsKey(transactionId)
            ? TransactionsById[transactionId]
            : new Transaction();
}
