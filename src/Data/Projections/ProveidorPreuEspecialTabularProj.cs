// MyApp.Proveidors.StdFormPlugin\Data\Projections\ProveidorPreuEspecialTabularProj.cs

using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Projections;

public class ProveidorPreuEspecialTabularProj : IProveidorPreuEspecialTabularProj
{
    public void Dispose() {
    }

    public async Task<Expression<Func<ProveidorPreuEspecial,ObtenirProveidorPreuEspecialTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx) {
        
        await Task.CompletedTask;
        return dto => new ObtenirProveidorPreuEspecialTabularRes {
            CodiEmpresa = dto.CodiEmpresa,
            CodiProveidor = dto.CodiProveidor,
            CodiArticle = dto.CodiArticle,
            Descripcio = dto.Article.NomArticle,
            NumReg = dto.NumReg,
            ArticleProveidor = dto.ArticleProveidor,
            Preu = dto.Preu,
            Dataini = dto.DataIni,
            Datafin = dto.DataFin
};
    }
}
