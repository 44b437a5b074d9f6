/*
 * Base for validation message components. It picks one form field, reads that field's messages
 * from the cascading EditContext, and re-renders whenever validation state changes. It
 * unsubscribes on Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Validation;

namespace DorvoVan.UI.Blazor.Components.Base;

public abstract class CLValidationMessageBase<TValue> : ComponentBase, IDisposable
{
    [CascadingParameter]
    private EditContext EditContext { get; set; }

    [Parameter]
    public Expression<Func<TValue>> For { get; set; }
    
    [Parameter]
    public FieldIdentifier? CustomFieldIdentifier { get; set; }

    [Parameter]
    public string Class { get; set; }

    /// <summary>
    /// This is null when no EditContext cascades in.
    /// </summary>
    protected IEnumerable<string> ValidationMessages => EditContext?.GetValidationMessages(_fieldIdentifier);

    private FieldIdentifier _fieldIdentifier;

    /// <summary>
    /// The field is chosen only here, so later changes to For or CustomFieldIdentifier are not
    /// picked up. When both are set, CustomFieldIdentifier wins because it is applied second.
    /// </summary>
    protected override void OnInitialized()
    {
        if (For != null && For is not null)
        {
            _fieldIdentifier = FieldIdentifier.Create(For);
        }
        
        if (CustomFieldIdentifier is not null && CustomFieldIdentifier is not null)
        {
            _fieldIdentifier = CustomFieldIdentifier.Value;
        }

        if (EditContext is not null) EditContext.OnValidationStateChanged += HandleValidationStateChanged;
    }

    private void HandleValidationStateChanged(object o, ValidationStateChangedEventArgs args) => StateHasChanged();

    public void Dispose()
    {
        // Removing the handler stops the EditContext from calling StateHasChanged on a disposed
        // component.
        if (EditContext is not null) EditContext.OnValidationStateChanged -= HandleValidationStateChanged;
    }
}
