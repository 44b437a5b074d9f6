/*
 * Declares the modal's empty parameter record and its result type, which carries only whether the
 * modal was canceled.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.BulkMissingHistoricalPrice;

public partial class BulkMissingHistoricalPriceModal
{
    public record Parameters();

    public class Result
    {
        public bool Canceled { get; private set; }

        public Result(bool canceled)
        {
            Canceled = canceled;
        }

        public static Result ToResult(bool canceled)
        {
            return new(canceled);
        }
    }
}
