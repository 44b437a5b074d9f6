/*
 * Immutable record of a promoter's balance figures, each an integer set only at initialisation.
 */
namespace DorvoVan.UI.State.Features.User.Promoter.Models;

public record Balance
{
    public int Cash { get; init; }

    public int Points { get; init; }

    public int Credits { get; init; }

    public int FreeMonths { get; init; }

    public int DiscountPer { get; init; }

    public int DiscountMon { get; init; }
}
