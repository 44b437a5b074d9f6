/*
 * Represents all assets that share one ticker, holding either one shared price
 * (HistoricalPriceGroup) or a price per asset (MissingHistoricalPrices), as chosen by
 * ShowIndividually. The validator and HasEmptyRequiredField check only the fields that match that
 * mode.
 */
using System.Globalization;
using DorvoVan.UI.Blazor.Components.Base;
using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;

public class MissingHistoricalPriceGroup {
    public class MissingHistoricalPriceGroupValidator: CLValidatorBase<MissingHistoricalPriceGroup> {
        public MissingHistoricalPriceGroupValidator() {
            // The trailing When applies to both NotEmpty and Must, so the shared price is checked
            // only in group mode.
            RuleFor(m => m.HistoricalPriceGroup).NotEmpty().WithMessage($"{{PropertyName}} must be a valid positive number")
                .Must((o, x) => BeAValidCurrencyValue(x, o.CultureInfo)).When(x => x.ShowIndividually == false);

            // In individual mode each entry is checked by its own validator.
            RuleForEach(m => m.MissingHistoricalPrices!).NotEmpty()
                .SetValidator(_ => new MissingHistoricalPrice.MissingHistoricalPriceValidator()).When(x => x.ShowIndividually);
        }
    }

    public List<MissingHistoricalPrice> MissingHistoricalPrices { get; set; } = [];
    public string? HistoricalPriceGroup { get; set; }
    public string? TickerSymbol { get; set; }
    public bool IsNft { get; set; }
    public bool ShowIndividually { get; set; }
    public CultureInfo? CultureInfo { get; set; }

    /// <summary>
    /// In group mode the result is true when the shared price is null or empty. In individual mode
    /// it is true when any entry's price is null or empty. For example, individual mode with prices
    /// "12" and "" gives true, while group mode ignores the entries entirely.
    /// </summary>
    public bool HasEmptyRequiredField
        => !ShowIndividually && string.IsNullOrEmpty(HistoricalPriceGroup)
            ? true
            : ShowIndividually && MissingHistoricalPrices.Any(m => string.IsNullOrEmpty(m.HistoricalPrice));
}
