/*
 * Declares a TaskCompletionSource whose Task finishes when an implementer sets the source's
 * outcome.
 */
namespace DorvoVan.UI.State.Abstractions;

using System.Threading.Tasks;

public interface IActionResult
{
    public TaskCompletionSource Result
    {
        get;
    }
}
