// Stands in for the Blazored.FluentValidation package, which the package source does not serve.
// Only the one component the client uses is here: placed inside an EditForm, it validates the
// cascaded EditContext's model with that model's FluentValidation validator (taken from DI, else
// found in the model's assembly and created through DI) and feeds the failures to the form's
// validation messages.
using System.Collections;
using System.Collections.Concurrent;
using FluentValidation;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;

namespace Blazored.FluentValidation;

public class FluentValidationValidator : ComponentBase, IDisposable
{
    private static readonly ConcurrentDictionary<Type, Type?> ValidatorTypes = new();

    private EditContext? _subscribedContext;
    private ValidationMessageStore? _messages;

    [CascadingParameter] private EditContext? CurrentEditContext { get; set; }

    [Inject] private IServiceProvider ServiceProvider { get; set; } = default!;

    protected override void OnParametersSet()
    {
        if (CurrentEditContext == null)
            throw new InvalidOperationException(
                $"{nameof(FluentValidationValidator)} requires a cascading parameter of type {nameof(EditContext)}; place it inside an EditForm.");

        if (ReferenceEquals(CurrentEditContext, _subscribedContext))
            return;

        Unsubscribe();
        _subscribedContext = CurrentEditContext;
        _messages = new ValidationMessageStore(CurrentEditContext);
        CurrentEditContext.OnValidationRequested += HandleValidationRequested;
        CurrentEditContext.OnFieldChanged += HandleFieldChanged;
    }

    private void HandleValidationRequested(object? sender, ValidationRequestedEventArgs e)
    {
        var editContext = (EditContext)sender!;
        var result = Validate(editContext.Model);

        _messages!.Clear();
        if (result != null)
        {
            foreach (var failure in result.Errors)
                _messages.Add(ToFieldIdentifier(editContext.Model, failure.PropertyName), failure.ErrorMessage);
        }

        editContext.NotifyValidationStateChanged();
    }

    private void HandleFieldChanged(object? sender, FieldChangedEventArgs e)
    {
        var editContext = (EditContext)sender!;
        var result = Validate(editContext.Model);

        // Only the changed field's messages are renewed, so fields not yet touched stay clean.
        _messages!.Clear(e.FieldIdentifier);
        if (result != null)
        {
            foreach (var failure in result.Errors)
            {
                if (ToFieldIdentifier(editContext.Model, failure.PropertyName).Equals(e.FieldIdentifier))
                    _messages.Add(e.FieldIdentifier, failure.ErrorMessage);
            }
        }

        editContext.NotifyValidationStateChanged();
    }

    private ValidationResult? Validate(object model)
    {
        var validator = GetValidator(model.GetType());
        return validator?.Validate(new ValidationContext<object>(model));
    }

    private IValidator? GetValidator(Type modelType)
    {
        var validatorInterface = typeof(IValidator<>).MakeGenericType(modelType);
        if (ServiceProvider.GetService(validatorInterface) is IValidator registered)
            return registered;

        var validatorType = ValidatorTypes.GetOrAdd(modelType, _ =>
            modelType.Assembly.GetTypes().FirstOrDefault(type =>
                !type.IsAbstract && !type.IsGenericTypeDefinition && validatorInterface.IsAssignableFrom(type)));

        return validatorType == null
            ? null
            : (IValidator)ActivatorUtilities.CreateInstance(ServiceProvider, validatorType);
    }

    /// <summary>
    /// Turns a FluentValidation property path ("Items[1].Name") into the field it names, walking
    /// the model so nested inputs get their own messages.
    /// </summary>
    private static FieldIdentifier ToFieldIdentifier(object model, string propertyPath)
    {
        var segments = propertyPath.Split('.');
        object? current = model;

        for (var i = 0; i < segments.Length - 1 && current != null; i++)
            current = Step(current, segments[i]);

        var last = segments[^1];
        var bracket = last.IndexOf('[');
        var fieldName = bracket < 0 ? last : last[..bracket];

        return current == null
            ? new FieldIdentifier(model, propertyPath)
            : new FieldIdentifier(current, fieldName);
    }

    private static object? Step(object current, string segment)
    {
        var bracket = segment.IndexOf('[');
        var propertyName = bracket < 0 ? segment : segment[..bracket];
        // Models hold their nested inputs in properties or, like ApiImportModalForm.Credentials, in fields.
        var value = current.GetType().GetProperty(propertyName)?.GetValue(current)
            ?? current.GetType().GetField(propertyName)?.GetValue(current);

        if (bracket < 0 || value == null)
            return value;

        var indexText = segment[(bracket + 1)..segment.IndexOf(']')];
        if (!int.TryParse(indexText, out var index))
            return null;

        return value switch
        {
            IList list => index < list.Count ? list[index] : null,
            IEnumerable enumerable => enumerable.Cast<object?>().Skip(index).FirstOrDefault(),
            _ => null
        };
    }

    private void Unsubscribe()
    {
        if (_subscribedContext == null)
            return;

        _subscribedContext.OnValidationRequested -= HandleValidationRequested;
        _subscribedContext.OnFieldChanged -= HandleFieldChanged;
        _messages?.Clear();
        _subscribedContext = null;
    }

    public void Dispose() => Unsubscribe();
}
