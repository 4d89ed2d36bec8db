/*
 * Declares the controller for a tab grid of special prices, which offers only modify and
 * popup-form actions.
 */
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Controllers;

public interface IProveidorPreuEspecialGridTabController : 
    IBaseGridController,
    IModificarGridController,
    IShowPopupFormController
{

    ProveidorPreuEspecialPkeysReq ProveidorPreuEspecialPkeys { get; set; }
    ProveidorRootModel RootModel { get; set; }
    /// <summary>
    /// Identifies the article whose prices the tab lists, matching the Guid the grid tab facade
    /// loads rows for.
    /// </summary>
    Guid IdArticle { get; set; }
}
