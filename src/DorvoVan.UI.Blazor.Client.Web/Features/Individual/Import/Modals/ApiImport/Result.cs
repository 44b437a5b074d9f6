/*
 * Carries whether the API import modal was canceled, built directly or through ToResult.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ApiImport;

public class Result(bool canceled)
{
    public bool Canceled { get; private set; } = canceled;
    public static Result ToResult(bool canceled) => new Result(canceled);
}
