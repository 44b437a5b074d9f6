/*
 * A modal that yields a typed result, which can be set, awaited or closed.
 */
using System.Threading.Tasks;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

public interface IModal<TResult>
{
    Task<TResult> GetResult();

    bool SetResult(TResult result);

    void OnClose();

    ValueTask<bool> Close();    
}
