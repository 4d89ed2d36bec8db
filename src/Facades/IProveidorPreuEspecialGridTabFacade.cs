/*
 * Declares the loading of special price rows for the tab grid, selected by article Id and returned
 * as an IQueryable.
 */
using System.Linq;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Facades;

public interface IProveidorPreuEspecialGridTabFacade
{
    Task<IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>> LoadDataSourceAsync(Guid idArticle);
}
