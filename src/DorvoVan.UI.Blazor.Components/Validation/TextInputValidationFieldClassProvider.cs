using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Components.Validation;

/// <summary>
/// Gives a field the invalid class while the edit context holds validation messages for it, and the
/// valid class otherwise.
/// </summary>
public class TextInputValidationFieldClassProvider : FieldCssClassProvider
{
    private readonly string _validClass;

    private readonly string _invalidClass;

    public TextInputValidationFieldClassProvider(string validClass, string invalidClass)
    {
        _validClass = validClass;
        _invalidClass = invalidClass;
    }

    public override string GetFieldCssClass(EditContext editContext, in FieldIdentifier fieldIdentifier)
    {
        return editContext.GetValidationMessages(fieldIdentifier).Any() ? _invalidClass : _validClass;
    }
}
