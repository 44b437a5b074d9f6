/*
 * Generic form of the action result, whose TaskCompletionSource carries a value of type T.
 */
namespace DorvoVan.UI.State.Abstractions;

using System.Threading.Tasks;

public interface IActionResult<T>
{
    public TaskCompletionSource<T> Result
    {
        get;
    }
}
