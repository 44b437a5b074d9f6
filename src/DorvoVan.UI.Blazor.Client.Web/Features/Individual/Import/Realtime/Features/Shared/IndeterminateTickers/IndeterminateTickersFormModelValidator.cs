/*
 * Requires every model entry to have a non-empty ticker key and exactly one of a chosen asset or a
 * skip flag.
 */
using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers;

public class IndeterminateTickersFormModelValidator : AbstractValidator<IndeterminateTickersFormModel>
{
    public IndeterminateTickersFormModelValidator()
    {
        RuleFor(o => o.IndeterminateTickerSymbols)
            .ForEach(r => r.Must(
                o => !string.IsNullOrEmpty(o.Key) && 
                     ((!string.IsNullOrEmpty(o.Value.Asset) && !o.Value.Skip) || (string.IsNullOrEmpty(o.Value.Asset) && o.Value.Skip))));
    }
}
