using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Common.Validation;

/// <summary>
/// Component to display a single validation error
/// </summary>
/// <typeparam name="T"></typeparam>
public partial class SingleValidationError<T> : CLValidationMessageBase<T>, ISize
{
    /// <summary>
    /// Sets the display size of the error
    /// </summary>
    [Parameter]
    public Size? Size { get; set; }
    
    /// <summary>
    /// Only the first message is shown, and it is null when there are none, so the markup renders
    /// nothing.
    /// </summary>
    private string? DisplayMessage => ValidationMessages?.FirstOrDefault();

    /// <summary>
    /// The icon is one step smaller than the error text; null, Small and any other size map to
    /// Small.
    /// </summary>
    private Size? IconSize =>
        Size switch
        {
            Enums.Size.Medium => Enums.Size.Small,
            Enums.Size.Large => Enums.Size.Medium,
            _ => Enums.Size.Small
        };
}
