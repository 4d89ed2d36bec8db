// Stand-in for the ERP host library MyApp.Application (Features.*.Services): the lists behind the combos, read from the database.
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ArticleFeatures.Services;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancEmpreFeatures.Services;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Services;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Services;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Services;
using MyApp.Application.Features.EnumFeatures.Services;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Services;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Services;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Services;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Services;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Services;
using MyApp.Application.Features.ProveidorFeatures.Services;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Domain.Entities;

namespace MyApp.Application.Features.ProveidorFeatures.Services
{
    public interface IObtenirProveidorsSvc { Task<bool> GetRegistreExisteixPerSessioAsync(int codiEmpresa, Guid id, CancellationToken ct); }
}
namespace MyApp.Application.Features.PaisFeatures.Services
{
    public interface IObtenirPaisosSvc { Task<List<PaisMinimalRes>> GetPaisosMinimalAsync(CancellationToken ct); }
}
namespace MyApp.Application.Features.MonedaFeatures.Services
{
    public interface IObtenirMonedesSvc { Task<List<MonedaMinimalRes>> GetMonedesMinimalAsync(CancellationToken ct); }
}
namespace MyApp.Application.Features.BancFeatures.Services
{
    public interface IObtenirBancsSvc { Task<List<BancMinimalRes>> GetBancsMinimalAsync(CancellationToken ct); }
}
namespace MyApp.Application.Features.CreditorFeatures.Services
{
    public interface IObtenirCreditorsSvc { Task<List<CreditorMinimalRes>> GetCreditorsMinimalPerEmpresaAsync(int codiEmpresa, CancellationToken ct); }
}
namespace MyApp.Application.Features.BancEmpreFeatures.Services
{
    public interface IObtenirBancsEmpresaSvc { Task<List<BancEmpreMinimalRes>> GetMinimalAsync(int codiEmpresa, CancellationToken ct); }
}
namespace MyApp.Application.Features.FormaPagoFeatures.Services
{
    public interface IObtenirFormesPagamentSvc { Task<List<FormaPagoMinimalRes>> GetFormesPagoMinimalAsync(CancellationToken ct); }
}
namespace MyApp.Application.Features.ModalitatIvaFeatures.Services
{
    public interface IObtenirModalitatsIvaSvc { Task<List<ModalitatIvaMinimalRes>> GetModalitatsIvaMinimalAsync(CancellationToken ct); }
}
namespace MyApp.Application.Features.CompteFeatures.Services
{
    public interface IObtenirComptesSvc { Task<List<CompteMinimalRes>> GetGroupMinimalAsync(int codiEmpresa, string codiGrup, CancellationToken ct); }
}
namespace MyApp.Application.Features.IdiomaFeatures.Services
{
    public interface IObtenirIdiomesSvc { Task<List<IdiomaMinimalRes>> GetIdiomesMinimalAsync(CancellationToken ct); }
}
namespace MyApp.Application.Features.ArticleFeatures.Services
{
    public interface IObtenirArticlesSvc { Task<List<ArticleMinimalRes>> GetArticlesPerEmpresaMinimalAsync(int codiEmpresa, CancellationToken ct); }
}
namespace MyApp.Application.Features.EnumFeatures.Services
{
    public interface IObtenirEnumsSvc
    {
        Task<List<ClasseTercerTypeWrapper>> GetClasseTercerMinimalAsync(CancellationToken ct);
        Task<List<PortTypeWrapper>> GetPortMinimalAsync(CancellationToken ct);
    }
}

namespace MyApp.Application.Features
{
    public class ObtenirSvc : IObtenirProveidorsSvc, IObtenirPaisosSvc, IObtenirMonedesSvc, IObtenirBancsSvc, IObtenirCreditorsSvc,
        IObtenirBancsEmpresaSvc, IObtenirFormesPagamentSvc, IObtenirModalitatsIvaSvc, IObtenirComptesSvc, IObtenirIdiomesSvc,
        IObtenirArticlesSvc, IObtenirEnumsSvc
    {
        private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
        private readonly IMapper _mapper;

        public ObtenirSvc(IDbCtxWrapperFactory dbCtxWrapperFactory, IMapper mapper)
        {
            _dbCtxWrapperFactory = dbCtxWrapperFactory;
            _mapper = mapper;
        }

        private async Task<List<TRes>> LlistaAsync<TEntity, TRes>(Func<IQueryable<TEntity>, IQueryable<TEntity>> filtre, CancellationToken ct)
            where TEntity : class
        {
            using var ctx = _dbCtxWrapperFactory.Create();
            return await _mapper.ProjectTo<TRes>(filtre(ctx.SetAsNoTracking<TEntity>())).ToListAsync(ct);
        }

        public async Task<bool> GetRegistreExisteixPerSessioAsync(int codiEmpresa, Guid id, CancellationToken ct)
        {
            using var ctx = _dbCtxWrapperFactory.Create();
            return await ctx.SetAsNoTracking<Proveidor>().AnyAsync(p => p.CodiEmpresa == codiEmpresa && p.Id == id, ct);
        }

        public Task<List<PaisMinimalRes>> GetPaisosMinimalAsync(CancellationToken ct)
            => LlistaAsync<Pais, PaisMinimalRes>(q => q.OrderBy(p => p.CodiPais), ct);

        public Task<List<MonedaMinimalRes>> GetMonedesMinimalAsync(CancellationToken ct)
            => LlistaAsync<Moneda, MonedaMinimalRes>(q => q.OrderBy(m => m.CodiMoneda), ct);

        public Task<List<BancMinimalRes>> GetBancsMinimalAsync(CancellationToken ct)
            => LlistaAsync<Banc, BancMinimalRes>(q => q.OrderBy(b => b.CodiBanc), ct);

        public Task<List<CreditorMinimalRes>> GetCreditorsMinimalPerEmpresaAsync(int codiEmpresa, CancellationToken ct)
            => LlistaAsync<Creditor, CreditorMinimalRes>(q => q.Where(c => c.CodiEmpresa == codiEmpresa).OrderBy(c => c.CodiCreditor), ct);

        public Task<List<BancEmpreMinimalRes>> GetMinimalAsync(int codiEmpresa, CancellationToken ct)
            => LlistaAsync<BancEmpresa, BancEmpreMinimalRes>(q => q.Where(b => b.CodiEmpresa == codiEmpresa).OrderBy(b => b.CodiBancEmpresa), ct);

        public Task<List<FormaPagoMinimalRes>> GetFormesPagoMinimalAsync(CancellationToken ct)
            => LlistaAsync<FormaPago, FormaPagoMinimalRes>(q => q.OrderBy(f => f.CodiFormaPago), ct);

        public Task<List<ModalitatIvaMinimalRes>> GetModalitatsIvaMinimalAsync(CancellationToken ct)
            => LlistaAsync<ModalitatIva, ModalitatIvaMinimalRes>(q => q.OrderBy(m => m.CodiModalitatIva), ct);

        public Task<List<CompteMinimalRes>> GetGroupMinimalAsync(int codiEmpresa, string codiGrup, CancellationToken ct)
            => LlistaAsync<Compte, CompteMinimalRes>(q => q.Where(c => c.CodiEmpresa == codiEmpresa && c.CodiCompte.StartsWith(codiGrup)).OrderBy(c => c.CodiCompte), ct);

        public Task<List<IdiomaMinimalRes>> GetIdiomesMinimalAsync(CancellationToken ct)
            => LlistaAsync<Idioma, IdiomaMinimalRes>(q => q.OrderBy(i => i.CodiIdioma), ct);

        public Task<List<ArticleMinimalRes>> GetArticlesPerEmpresaMinimalAsync(int codiEmpresa, CancellationToken ct)
            => LlistaAsync<Article, ArticleMinimalRes>(q => q.Where(a => a.CodiEmpresa == codiEmpresa).OrderBy(a => a.CodiArticle), ct);

        public Task<List<ClasseTercerTypeWrapper>> GetClasseTercerMinimalAsync(CancellationToken ct)
            => Task.FromResult(Enum.GetValues<ClasseTercerEnum>()
                .Select(t => new ClasseTercerTypeWrapper { Type = t, DisplayText = t.GetAttribute<DisplayAttribute>().Name }).ToList());

        public Task<List<PortTypeWrapper>> GetPortMinimalAsync(CancellationToken ct)
            => Task.FromResult(Enum.GetValues<PortsEnum>()
                .Select(t => new PortTypeWrapper { Type = t, DisplayText = t.GetAttribute<DisplayAttribute>().Name }).ToList());
    }
}
