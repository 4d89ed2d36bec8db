/*
 * Declares the controller for the grid of a supplier's special prices, with add, modify, delete,
 * clone and popup-form actions.
 */
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Controllers;

public interface IProveidorPreuEspecialGridController : 
    IBaseGridController,
    IAltaGridController,
    IModificarGridController,
    IEliminarGridController,
    IClonarGridController,
    IShowPopupFormController
{

    /// <summary>
    /// Keys of the current price row, along with the parent supplier model the rows belong to.
    /// </summary>
    ProveidorPreuEspecialPkeysReq ProveidorPreuEspecialPkeys { get; set; }
    ProveidorRootModel RootModel { get; set; }
}
