// MyApp.Proveidors.StdFormPlugin\Data\Projections\ProveidorPreuEspecialTabularProj.cs

using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Projections;

/// <summary>
/// Supplies a mapping, as an expression tree, from a supplier special-price entity to its tabular
/// response, copying keys, price and dates and taking the description from the linked article's
/// name.
/// </summary>
public class ProveidorPreuEspecialTabularProj : IProveidorPreuEspecialTabularProj
{
    public void Dispose() {
    }

    public async Task<Expression<Func<ProveidorPreuEspecial,ObtenirProveidorPreuEspecialTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx) {
        
        // Awaiting an already completed task lets the method finish synchronously while keeping
        // its async signature.
        await Task.CompletedTask;
        return entitat => new ObtenirProveidorPreuEspecialTabularRes {
            CodiEmpresa = entitat.CodiEmpresa,
            CodiProveidor = entitat.CodiProveidor,
            CodiArticle = entitat.CodiArticle,
            Descripcio = entitat.Article.NomArticle,
            NumReg = entitat.NumReg,
            ArticleProveidor = entitat.ArticleProveidor,
            Preu = entitat.Preu,
            Dataini = entitat.DataIni,
            Datafin = entitat.DataFin
};
    }
}
