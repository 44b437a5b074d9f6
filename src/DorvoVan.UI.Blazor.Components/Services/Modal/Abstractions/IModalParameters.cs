/*
 * Lets a modal receive one reference-type parameter through Param.
 */
namespace DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

public interface IModalParameters<TParam> where TParam : class
{
    TParam Param { get; set; }
}
