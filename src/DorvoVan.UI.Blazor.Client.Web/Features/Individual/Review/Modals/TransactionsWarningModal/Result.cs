/*
 * Holds one flag telling whether the modal was dismissed; ToResult is a static shorthand for the
 * constructor.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.TransactionsWarningModal;

public class Result
{
    public bool Canceled { get; private set; }

    public Result(bool canceled)
    {
        Canceled = canceled;
    }

    public static Result ToResult(bool canceled)
    {
        return new Result(canceled);
    }
}
