/*
 * Wraps one canceled flag as a modal result, and ToResult simply calls the constructor.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.OAuthImport;

public class Result(bool canceled)
{
    public bool Canceled { get; private set; } = canceled;

    public static Result ToResult(bool canceled)
    {
        return new Result(canceled: canceled);
    }
}
