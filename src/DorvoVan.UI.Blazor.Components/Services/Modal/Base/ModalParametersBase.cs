/*
 * Adds an abstract Param property that ModalReference passes in as a component attribute.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Base;

public abstract class ModalParametersBase<TParam, TResult> : ModalBase<TResult>, IModalParameters<TParam> where TParam : class
{
    public abstract TParam? Param { get; set; }
}
