// Stand-in for the package Blazored.FluentValidation, which no registry serves: validates the EditForm's model
// with the IValidator<T> that the container holds for the model's type.
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation;

public class FluentValidationValidator : ComponentBase, IDisposable
{
    private ValidationMessageStore _messages;

    [CascadingParameter] private EditContext EditContext { get; set; }
    [Inject] private IServiceProvider ServiceProvider { get; set; }

    [Parameter] public bool DisableAssemblyScanning { get; set; }

    protected override void OnInitialized()
    {
        _messages = new ValidationMessageStore(EditContext);
        // Only whole-form requests trigger validation. The real component also validates each
        // field as it changes, and DisableAssemblyScanning has no effect here.
        EditContext.OnValidationRequested += Valida;
    }

    private void Valida(object sender, ValidationRequestedEventArgs e)
    {
        var model = EditContext.Model;
        var validator = (IValidator)ServiceProvider.GetService(typeof(IValidator<>).MakeGenericType(model.GetType()));
        _messages.Clear();
        if (validator is not null)
        {
            var result = validator.Validate(new ValidationContext<object>(model));
            foreach (var error in result.Errors)
                _messages.Add(EditContext.Field(error.PropertyName), error.ErrorMessage);
        }
        EditContext.NotifyValidationStateChanged();
    }

    public void Dispose() => EditContext.OnValidationRequested -= Valida;
}
