// MyApp.Proveidors.StdFormPlugin\Data\Projections\ProveidorPreuEspecialsPerArticleFormTabTabularProj.cs

using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Projections;

/// <summary>
/// Supplies an expression-tree mapping from a supplier special-price entity to the per-article tab
/// row, copying keys, price, unit and percentage discounts and dates, and taking the supplier name
/// from the linked supplier's fiscal name.
/// </summary>
public class ProveidorPreuEspecialsPerArticleFormTabTabularProj : IProveidorPreuEspecialsPerArticleFormTabTabularProj
{
    public void Dispose() {
    }

    public async Task<Expression<Func<ProveidorPreuEspecial,ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx) {

        await Task.CompletedTask;
        // Returning an expression rather than a delegate lets a LINQ provider translate the
        // Proveidor navigation into the query instead of evaluating it in memory.
        return entitat => new ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes {
            CodiEmpresa = entitat.CodiEmpresa,
            CodiProveidor = entitat.CodiProveidor,
            NomProveidor = entitat.Proveidor.NomFiscal,
            CodiArticle = entitat.CodiArticle,
            ArticleProveidor = entitat.ArticleProveidor,
            NumReg = entitat.NumReg,
            Preu = entitat.Preu,
            DescompteUnitari = entitat.DteUnit,
            PercentDescompte1 = entitat.PorDte1,
            PercentDescompte2 = entitat.PorDte2,
            Dataini = entitat.DataIni,
            Datafin = entitat.DataFin
};
    }
}
