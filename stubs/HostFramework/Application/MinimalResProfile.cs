// Stand-in for the ERP host library MyApp.Application: AutoMapper maps from the reference entities to their ...MinimalRes.
using AutoMapper;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.ParametreFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Domain.Entities;

namespace MyApp.Application.Mappings;

public class MinimalResProfile : Profile
{
    public MinimalResProfile()
    {
        CreateMap<Pais, PaisMinimalRes>();
        CreateMap<Moneda, MonedaMinimalRes>();
        CreateMap<Idioma, IdiomaMinimalRes>();
        CreateMap<Compte, CompteMinimalRes>();
        CreateMap<Creditor, CreditorMinimalRes>();
        CreateMap<FormaPago, FormaPagoMinimalRes>();
        CreateMap<ModalitatIva, ModalitatIvaMinimalRes>();
        CreateMap<Banc, BancMinimalRes>();
        CreateMap<BancEmpresa, BancEmpreMinimalRes>();
        CreateMap<SiiIdType, SiiIdTypeMinimalRes>();
        CreateMap<Parametre, ParametreMinimalRes>();
        CreateMap<Article, ArticleMinimalRes>();
    }
}
