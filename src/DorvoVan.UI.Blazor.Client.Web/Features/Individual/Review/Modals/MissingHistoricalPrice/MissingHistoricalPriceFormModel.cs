/*
 * Builds the form behind the missing-historical-price modal by grouping assets by ticker symbol.
 * Every group gets one MissingHistoricalPrice per asset, all sharing the same culture. The
 * validator runs the group validator on each group, and HasEmptyRequiredField reports whether any
 * group still lacks an input.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Constants;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Assets;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using FluentValidation;
using Asset = DorvoVan.UI.State.Features.Global.Assets.Models.Asset;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;

public class MissingHistoricalPriceFormModel {
    [SuppressMessage("ReSharper", "CollectionNeverUpdated.Global")]
    public class MissingHistoricalPriceFormValidator: AbstractValidator<MissingHistoricalPriceFormModel> {
        public MissingHistoricalPriceFormValidator() {
            // Each group decides which of its fields are checked, based on its ShowIndividually
            // flag.
            RuleForEach(x => x.MissingHistoricGroups)
                .SetValidator(_ => new MissingHistoricalPriceGroup.MissingHistoricalPriceGroupValidator());
        }
    }

    public string TimeStamp { get; }
    public List<MissingHistoricalPriceGroup> MissingHistoricGroups { get; }

    /// <summary>
    /// Returns true as soon as any group reports an empty required field. An empty group list gives
    /// false.
    /// </summary>
    public bool HasEmptyRequiredField()
        => MissingHistoricGroups.Any(m => m.HasEmptyRequiredField);

    public MissingHistoricalPriceFormModel(CultureInfo cultureInfo, string timeStamp, IEnumerable<Asset> assets) {
        // A null timestamp is stored as an empty string.
        TimeStamp = timeStamp ?? string.Empty;
        MissingHistoricGroups = assets
            .GroupBy(p => p.TickerSymbol)
            .Select(group => {
                var assetCollection = group.ToArray();
                // A ticker with exactly one asset shows a per-asset input, while a ticker with
                // several shares one group input. For example, assets BTC, BTC and ETH give a BTC
                // group with ShowIndividually false and two entries, plus an ETH group with
                // ShowIndividually true and one entry.
                var isIndividually = assetCollection.Length == 1;

                return new MissingHistoricalPriceGroup() {
                    ShowIndividually = isIndividually,
                    TickerSymbol = group.Key,
                    IsNft = assetCollection.First().IsNft,
                    MissingHistoricalPrices = assetCollection
                        .Select(a => new MissingHistoricalPrice() {
                            Asset = a,
                            CultureInfo = cultureInfo
                        })
                        .ToList(),
                    CultureInfo = cultureInfo
                };
            }).ToList();
    }
}
