/*
 * Base for the library's form inputs, adding label, hint, placeholder and field-binding parameters
 * to Blazor's InputBase<T>. Parsing from text handles only strings and booleans. On every
 * parameter set, it installs a CSS class provider on the form's EditContext.
 */
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Validation;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Components.Base;

public class CLInputBase<T> : InputBase<T>, IDisabled
{
    [Parameter]
    public string Id { get; set; }

    [Parameter]
    public string Label { get; set; }

    [Parameter]
    public IconType? LabelIcon { get; set; }

    [Parameter]
    public string LabelIconUrl { get; set; }

    [Parameter]
    public string Hint { get; set; }

    [Parameter]
    public string Placeholder { get; set; }

    [Parameter]
    public Expression<Func<T>> For { get; set; }

    [Parameter]
    public FieldIdentifier? CustomFieldIdentifier { get; set; }

    [Parameter]
    public string ValidationClass { get; set; }

    [Parameter]
    public bool AutoFocus { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool ReadOnly { get; set; }

    /// <summary>
    /// Strings pass through unchanged, and booleans go through bool.TryParse, so "True" or "false"
    /// parse but "yes" does not. Any other T fails with "Not Valid" and yields the default value.
    /// That includes numbers and bool?, because Type.GetTypeCode reports a Nullable type as Object.
    /// </summary>
    protected override bool TryParseValueFromString(string value, out T result, out string validationErrorMessage)
    {
        switch (Type.GetTypeCode(typeof(T)))
        {
            case TypeCode.String:
                result = (T)(object)value;
                validationErrorMessage = null;
                return true;
            case TypeCode.Boolean when bool.TryParse(value, out var parsedBool):
                result = (T)(object)parsedBool;
                validationErrorMessage = null;
                return true;
            default:
                result = default;
                validationErrorMessage = "Not Valid";
                return false;
        }
    }

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        if (EditContext is null)
        {
            return;
        }

        // The provider is set on the whole EditContext, so it governs the CSS class of every field
        // in that form, not only this input.
        EditContext.SetFieldCssClassProvider(
            new TextInputValidationFieldClassProvider(string.Empty, "border-danger-300") );
    }
}
