/*
 * Code-behind of the special-price popup form. On first initialization it forwards the supplier
 * root model, the action, the special price's key and the closing callback to the injected
 * controller's InitFormAsync. Only OnInitializedAsync forwards them, so parameter values that
 * change later are not passed on. Disposing the component disposes the controller.
 */
using Microsoft.AspNetCore.Components;
using MyApp.Common.Enums;
using MyApp.Proveidors.StdFormPlugin.Controllers;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Components;

public class ProveidorPreuEspecialFormBase : ComponentBase, IDisposable
{
    [Inject]
    public IProveidorPreuEspecialFormController Controller { get; set; } = default!;

    [Parameter]
    public ProveidorRootModel RootModel { get; set; } = default!;

    [Parameter]
    public ProveidorPreuEspecialPkeysReq ProveidorPreuEspecialPkeys { get; set; } = default!;

    [Parameter]
    public FormAction PopupFormAction { get; set; }

    [Parameter]
    public EventCallback OnFormIsClosing { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        await Controller.InitFormAsync(RootModel, PopupFormAction, ProveidorPreuEspecialPkeys, OnFormIsClosing);
    }

    public void Dispose() => Controller?.Dispose();
}
