/*
 * Declares the data access for the special price popup form: add, modify and delete of
 * ProveidorPreuEspecialModel, the initialisers for new, edited and cloned prices, and the article
 * combo loader.
 */
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Facades;

public interface IProveidorPreuEspecialFormFacade :
    IAltaFormFacade<AltaProveidorPreuEspecialRes, ProveidorPreuEspecialModel>,
    IModificarFormFacade<ModificarProveidorPreuEspecialRes, ProveidorPreuEspecialModel>,
     IEliminarFormFacade<EliminarProveidorPreuEspecialRes, ProveidorPreuEspecialModel>
{
    // Metodes del Facade

    Task<ProveidorPreuEspecialModel> InitAltaModelAsync(ProveidorPkeysReq rootPkeys, string codiMoneda);

    /// <summary>
    /// Existing prices are identified by company, supplier, article code and record number, and the
    /// clone initialiser takes the same key.
    /// </summary>
    Task<ProveidorPreuEspecialModel> InitModificarModelAsync(
        int codiEmpresa, 
        int codiProveidor,
        string codiArticle,
        int numReg);

    Task<ProveidorPreuEspecialModel> InitClonarModelAsync(
        int codiEmpresa, 
        int codiProveidor,
        string codiArticle,
        int numReg);


    // Async Metodes pel data source

    Task<IEnumerable<ArticleMinimalRes>> ArticleCmbDataAsync();
}
