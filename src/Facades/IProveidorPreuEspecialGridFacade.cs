/*
 * Declares how the special price grid loads a supplier's prices as a queryable and deletes a
 * single price.
 */
using System.Linq;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Facades;

public interface IProveidorPreuEspecialGridFacade
{
    Task<IQueryable<ObtenirProveidorPreuEspecialTabularRes>> LoadDataSourceAsync(int codiEmpresa, int codiProveidor);


    /// <summary>
    /// Deletion uses the same four-part key as the form facade's initialisers.
    /// </summary>
    Task<Result<EliminarProveidorPreuEspecialRes>> EliminarModelAsync(int codiEmpresa, int codiProveidor, string codiArticle, int numReg);
}
