/*
 * Holds one asset's price as the user typed it, plus the culture used to parse it. The nested
 * validator rejects values that are not a valid currency amount in that culture.
 */
using System.Globalization;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;

public class MissingHistoricalPrice {
    public class MissingHistoricalPriceValidator: CLValidatorBase<MissingHistoricalPrice> {
        public MissingHistoricalPriceValidator() {
            // The two-argument Must gives the rule the whole model, so each entry is checked
            // against its own CultureInfo.
            RuleFor(m => m.HistoricalPrice).Must((o, x) => BeAValidCurrencyValue(x, o.CultureInfo))
                .WithMessage($"{{PropertyName}} must be a valid positive number");
        }
    }

    public string? HistoricalPrice { get; set; }
    public Asset? Asset { get; set; }
    public CultureInfo? CultureInfo { get; set; }
}
