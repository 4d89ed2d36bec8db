// Stand-in for the ERP host library MyApp.Application (Features.*.Specifications): the filters the handlers query with.
using System.Linq.Expressions;
using MyApp.Domain.Entities;

namespace MyApp.Application.Features.ProveidorFeatures.Specifications
{
    public class GetProveidorPerIdSpc
    {
        private readonly Guid _id;
        public GetProveidorPerIdSpc(Guid id) => _id = id;
        public Expression<Func<Proveidor, bool>> ToExpression() => p => p.Id == _id;
    }
}

namespace MyApp.Application.Features.ArticleFeatures.Specifications
{
    public class GetArticlePerIdSpc
    {
        private readonly Guid _id;
        public GetArticlePerIdSpc(Guid id) => _id = id;
        public Expression<Func<Article, bool>> ToExpression() => a => a.Id == _id;
    }
}

namespace MyApp.Application.Features.ProveidorPreusEspecialFeatures.Specifications
{
    public class GetProveidorPreuEspecialSpc
    {
        private readonly int _codiEmpresa, _codiProveidor, _numReg;
        private readonly string _codiArticle;

        public GetProveidorPreuEspecialSpc(int codiEmpresa, int codiProveidor, string codiArticle, int numReg)
            => (_codiEmpresa, _codiProveidor, _codiArticle, _numReg) = (codiEmpresa, codiProveidor, codiArticle, numReg);

        public Expression<Func<ProveidorPreuEspecial, bool>> ToExpression()
            => p => p.CodiEmpresa == _codiEmpresa && p.CodiProveidor == _codiProveidor && p.CodiArticle == _codiArticle && p.NumReg == _numReg;
    }

    public class GetPreusEspecialsProveidorSpc
    {
        private readonly int _codiEmpresa, _codiProveidor;

        public GetPreusEspecialsProveidorSpc(int codiEmpresa, int codiProveidor) => (_codiEmpresa, _codiProveidor) = (codiEmpresa, codiProveidor);

        public Expression<Func<ProveidorPreuEspecial, bool>> ToExpression()
            => p => p.CodiEmpresa == _codiEmpresa && p.CodiProveidor == _codiProveidor;
    }

    public class GetProveidorPreusEspecialsPerArticleSpc
    {
        private readonly int _codiEmpresa;
        private readonly string _codiArticle;

        public GetProveidorPreusEspecialsPerArticleSpc(int codiEmpresa, string codiArticle) => (_codiEmpresa, _codiArticle) = (codiEmpresa, codiArticle);

        public Expression<Func<ProveidorPreuEspecial, bool>> ToExpression()
            => p => p.CodiEmpresa == _codiEmpresa && p.CodiArticle == _codiArticle;
    }
}
