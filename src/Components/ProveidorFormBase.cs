/*
 * Code-behind of the supplier form page. On first initialization it checks with the controller
 * that the record exists, unless the action is Add. It then hands the action and Id to the
 * controller's InitFormAsync. Disposing the component disposes the controller.
 */
using Microsoft.AspNetCore.Components;
using MyApp.Common.Enums;
using MyApp.Proveidors.StdFormPlugin.Controllers;

namespace MyApp.Proveidors.StdFormPlugin.Components;

public class ProveidorFormBase : ComponentBase, IDisposable
{
    [Inject]
    public IProveidorFormController Controller { get; set; } = default!;

    [Parameter]
    public Guid Id { get; set; }

    [Parameter]
    public FormAction FormAction { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        // Modificacio i Clonar: el registre ha d'existir per a l'empresa de la sessio
        if (FormAction != FormAction.Add && !await Controller.ValidaRegistreExisteixPerSessioAsync(Id))
        {
            // Returning here skips InitFormAsync, so the form is never initialized for a record
            // that failed the check.
            await Controller.TancarFormAsync();
            return;
        }

        await Controller.InitFormAsync(FormAction, Id);
    }

    public void Dispose() => Controller?.Dispose();
}
