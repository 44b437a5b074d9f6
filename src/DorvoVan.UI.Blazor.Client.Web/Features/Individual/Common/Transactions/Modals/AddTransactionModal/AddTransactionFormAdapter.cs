/*
 * Converts a filled-in add-transaction form into the transactions service's TransactionModel.
 * GetTransaction parses the form's millisecond Unix timestamp once. It then builds historical
 * prices and records through two local functions, and both stamp every entry with that same time.
 * Typed amounts are turned from the adapter's culture into invariant text before BigDecimal
 * parsing. Both dictionaries are keyed by a running counter rendered as "0", "1", and so on, in
 * enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Helpers;
using PriceItem = DorvoVan.UI.API.Clients.TransactionsService.PriceItem;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal;

public class AddTransactionFormAdapter
{
    /// <summary>
    /// The culture the user typed amounts in; it is used both to test whether a price parses and to
    /// convert amounts to invariant text.
    /// </summary>
    private readonly CultureInfo _cultureInfo;

    public AddTransactionFormAdapter( CultureInfo cultureInfo )
        => _cultureInfo = cultureInfo;

    public API.Clients.TransactionsService.TransactionModel GetTransaction( AddTransactionForm form )
    {
        int classification = form.Classification.Value;

        // long.Parse throws if Timestamp is null or not an integer; for example "1000" becomes one
        // second after the Unix epoch.
        DateTimeOffset transactionDateTime    = DateTimeOffset.FromUnixTimeMilliseconds( long.Parse( form.Timestamp ) );
        // Only leveraged sells, leveraged buys and margin gains pull the form's margin gain rows
        // into the records.
        bool           leverageClassification = classification == Classifications.LeveragedSell.Value ||
                                                classification == Classifications.LeveragedBuy.Value  ||
                                                classification == Classifications.MarginGain.Value;

        return new API.Clients.TransactionsService.TransactionModel
        {
            Classification = new ClassificationReference
            {
                Identifier = classification,
            },

            HistoricalPrices = GetHistoricalPrices(),

            Records = GetRecords(),

            Description = form.Description
        };

        Dictionary<string, PriceItem> GetHistoricalPrices()
        {
            var index = 0;

            // A price is kept only if some record in AllRecords uses its asset, and its amount is
            // non-empty and parses in the adapter's culture, so the BigDecimal.Parse below
            // receives checked text.
            return form.HistoricalPrices
                          .Where( hp => form.AllRecords.Exists( record => record.Asset == hp.Asset ) )
                          .Where( x => !string.IsNullOrEmpty( x.Amount ) && !string.IsNullOrEmpty( x.Asset ) && decimal.TryParse( x.Amount, NumberStyles.Any, _cultureInfo, out decimal _ ) )
                          .Select( r => new PriceItem
                           {
                               QuoteAssetId    = string.Empty,
                               PriceSource     = new PriceSourceReference { Identifier = r.Source },
                               AssetId         = r.Asset,
                               Timestamp       = GrpcHelpers.ConvertToGrpcTimestamp( transactionDateTime ),
                               Price           = GrpcHelpers.ConvertToGrpcDecimal( BigDecimal.Parse( r.Amount.ConvertNumberToInvariantCulture( _cultureInfo ) ) ),
                           } )
                          .ToDictionary( _ => index++.ToString(), p => p );
        }

        Dictionary<string, Record> GetRecords()
        {
            var index = 0;

            // Margin gains (for leverage classifications only) come first, then received, sent and
            // fees; keys follow this order, so with no margin gains the first received record gets
            // key "0".
            return ( leverageClassification
                         ? form.AllMarginGains.Select( ConvertRecord )
                         : Array.Empty<Record>() )
                   .Concat( form.Received.Select( ConvertRecord ) )
                   // Sent buckets should add a negative to the value
                   .Concat( form.Sent.Select( ConvertRecord ) )
                   .Concat( form.Fees.Select( ConvertRecord ) )
                   .ToDictionary( _ => index++.ToString(), r => r );

            Record ConvertRecord( TRecord record )
            {
                // The parsed amount is multiplied by the ±1 prefix, so a sent amount "2.5" is
                // stored as -2.5 and a received "2.5" stays 2.5.
                var prefix = GetNumberPrefix( record.RecordType );

                return new Record
                {
                    // For new transactions, wallet id is zero and other address is an empty string
                    WalletId       = 0,
                    OtherAddress   = string.Empty,
                    AssetId        = record.Asset,
                    Amount         = GrpcHelpers.ConvertToGrpcDecimal( BigDecimal.Parse( record.Amount.ConvertNumberToInvariantCulture( _cultureInfo ) ) * (double)prefix ),
                    Timestamp      = GrpcHelpers.ConvertToGrpcTimestamp( transactionDateTime ),
                    Tag            = (DorvoVan.UI.API.Clients.TransactionsService.Tag)record.Tags.FirstOrDefault(),
                    Tags           = record.Tags.Cast<API.Clients.TransactionsService.Tag>().ToList(),
                    BlockchainRecordId = form.OriginalTransaction?.BlockchainTransactionId ?? string.Empty,
                    PlatformRecordId   = form.OriginalTransaction?.PlatformTransactionId ?? string.Empty,
                    Metadata           = record.Metadata,
                };
            }
        }
    }

    /// <summary>
    /// Received and MarginGain map to +1; every other record type falls through to -1.
    /// </summary>
    internal static decimal GetNumberPrefix( TRecordType recordType )
        => recordType switch
        {
            TRecordType.Received    => 1,
            TRecordType.MarginGain  => 1,
            _                       => -1,
        };
}
