// Stand-in for the ERP host library MyApp.BlazorServer.Abstractions: the view-controller contracts the components call through.
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.AspNetCore.Components;
using MyApp.Common.Enums;

namespace MyApp.BlazorServer.Abstractions.ViewControllers;

public interface IBaseFormController<TModel, TRootModel> : IDisposable
{
    TModel EditModel { get; set; }
    TRootModel RootModel { get; set; }
    bool IsLoadingForm { get; set; }
    int ActiveTabIndex { get; set; }
    bool ExpandGroups { get; set; }
    bool MostrarSortirPopupVisible { get; set; }
    EventCallback OnFormIsClosing { get; set; }
    bool IsValidationFlyoutButtonVisible { get; set; }
    bool IsValidationFlyoutOpen { get; set; }
    bool IsDirty { get; set; }
    string BuscarTrad(string trad);
    bool GetIsFormReadOnly();
    bool GetDependentTabsVisible();
    bool GetTancarPopupVisible();
    void CanviarEstatGroups();
    void CanviarEstatValidationFlyout();
    void TancarValidationFlyout();
    Task TancarFormAsync();
    Task OnAcceptTancarAsync();
    Task OnRejectTancarAsync();
}

public interface IGuardarFormController
{
    bool GetCanSave();
    Task HandleValidSubmitAsync();
    Task HandleInvalidSubmitAsync();
}

public interface IEliminarFormController
{
    bool IsEliminarModelButtonEnabled { get; set; }
    bool MostrarEliminarModelPopupVisible { get; set; }
    Task EliminarModelAsync();
    Task OnAcceptEliminarModelAsync();
    Task OnRejectEliminarModelAsync();
}

public interface IPopupController
{
    bool GetPopupVisible();
    Task PopupClosingAsync(PopupClosingEventArgs args);
}

public interface IBaseGridController : IDisposable
{
    EntityInstantFeedbackSource DataSource { get; set; }
    IGrid GridRef { get; set; }
    IReadOnlyList<string> KeyFieldNames { get; set; }
    bool IsLoadingGrid { get; set; }
    string BuscarTrad(string trad);
    Task InitGridAsync();
}

public interface IAltaGridController
{
    bool CanAltaRecord();
    Task AltaModelAsync();
}

public interface IModificarGridController
{
    bool CanModificarRecord();
    Task ModificarModelAsync(object model);
}

public interface IEliminarGridController
{
    bool MostrarEliminarModelPopupVisible { get; set; }
    bool CanEliminarRecord();
    Task EliminarModelAsync(object model);
    Task OnAcceptEliminarModelAsync();
    Task OnRejectEliminarModelAsync();
}

public interface IClonarGridController
{
    bool CanClonarRecord();
    Task ClonarModelAsync(object model);
}

public interface IShowPopupFormController
{
    bool ShowPopupForm { get; set; }
    FormAction PopupFormAction { get; set; }
    Task PopupFormIsClosedAsync();
}
