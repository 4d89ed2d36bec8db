/*
 * Declares the controller for the popup form that edits one special price of a supplier. It works
 * on ProveidorPreuEspecialModel under the parent ProveidorRootModel, and adds save and delete.
 */
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

using Microsoft.AspNetCore.Components;

namespace MyApp.Proveidors.StdFormPlugin.Controllers;

public interface IProveidorPreuEspecialFormController :
    IPopupController,
    IBaseFormController<ProveidorPreuEspecialModel, ProveidorRootModel>,
    IGuardarFormController,
    IEliminarFormController
{
    // Metodes del controlador
    Task InitFormAsync(
        ProveidorRootModel rootModel, 
        FormAction formAction, 
        ProveidorPreuEspecialPkeysReq pkeys,
        EventCallback onFormIsClosing);

    bool GetIsCodiReadOnly();

    string DecimalsPreuMask { get; set; }

    IEnumerable<ArticleMinimalRes> ArticlesDataSource { get; }

    // Gestors d'events
    Task OnSelectedArticleEventHandlerAsync(ArticleMinimalRes article);

    Task OnDropDownArticleVisibleChangedAsync(bool value);
}
