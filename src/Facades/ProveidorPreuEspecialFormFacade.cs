/*
 * Serves the form for special-price entries of one Proveidor. It builds the starting model for a
 * new entry and loads existing entries for edit or clone by a four-part key. It also sends create,
 * modify and delete through MediatR and lists the company's articles. New entries take their
 * company from the session and their Proveidor from the parent keys passed in.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Features.ArticleFeatures.Services;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions;
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Facades;


public class ProveidorPreuEspecialFormFacade : BaseFacade, IProveidorPreuEspecialFormFacade
{
    private IMediator _mediator { get; set; }

    private IMapper _mapper { get; set; }
    
    private IObtenirArticlesSvc _obtenirArticlesSvc { get; set; }

    public ProveidorPreuEspecialFormFacade(IMediator mediator, IServiceProvider provider, IMapper mapper, IHttpContextAccessor ctxAccessor, 
        ISessioInfoService sessioInfoService, IObtenirArticlesSvc obtenirArticlesSvc) : base(provider, ctxAccessor, sessioInfoService)
    {
        // A null mediator or mapper raises System.Exception, while the remaining dependencies
        // raise ArgumentNullException.
        _mediator = mediator ?? throw new System.Exception("Mediator not injected!");
        _mapper = mapper ?? throw new System.Exception("Mapper not injected!");
        if (provider == null) throw new ArgumentNullException("ServiceProvider not injected!");
        if (ctxAccessor == null) throw new ArgumentNullException("HttpContextAccessor not injected!");
        if (sessioInfoService == null) throw new ArgumentNullException("SessioInfoService not injected!");

        _obtenirArticlesSvc = obtenirArticlesSvc ?? throw new ArgumentNullException("ArticlesSvc not injected!");
    }

    /// <summary>
    /// Builds the new entry locally, with a validity range from today to 31 December of the current
    /// year. An entry started in any month therefore covers the rest of that year. A null rootPkeys
    /// throws when CodiProveidor is read.
    /// </summary>
    public async Task<ProveidorPreuEspecialModel> InitAltaModelAsync(ProveidorPkeysReq rootPkeys, string codiMoneda)
    {
        await Task.CompletedTask;

        return new ProveidorPreuEspecialModel
        {
            CodiEmpresa = sessioDto.CodiEmpresa,
            CodiProveidor = rootPkeys.CodiProveidor,
            DataIni = DateTime.Today,
            DataFin = new DateTime(DateTime.Today.Year, 12, 31)
        };
    }

    /// <summary>
    /// Edit and clone loads use the same key of company, Proveidor, article code and NumReg, and
    /// differ only in request type. Here the company comes from the caller, not the session.
    /// </summary>
    public async Task<ProveidorPreuEspecialModel> InitModificarModelAsync(int codiEmpresa, int codiProveidor, string codiArticle, int numReg)
    {
        var res = await _mediator.Send(new ObtenirProveidorPreuEspecialModificarReq
        {
            CodiEmpresa = codiEmpresa,
            CodiProveidor = codiProveidor,
            CodiArticle = codiArticle,
            NumReg = numReg
        });
        return res.Data;
    }

    public async Task<ProveidorPreuEspecialModel> InitClonarModelAsync(int codiEmpresa, int codiProveidor, string codiArticle, int numReg)
    {
        var res = await _mediator.Send(new ObtenirProveidorPreuEspecialClonarReq
        {
            CodiEmpresa = codiEmpresa,
            CodiProveidor = codiProveidor,
            CodiArticle = codiArticle,
            NumReg = numReg
        });
        return res.Data;
    }

    public async Task<Result<AltaProveidorPreuEspecialRes>> AltaModelAsync(ProveidorPreuEspecialModel model)
    {
        // Create and modify map the model with AutoMapper and pass back the handler's full Result.
        return await _mediator.Send(_mapper.Map<AltaProveidorPreuEspecialReq>(model));
    }

    public async Task<Result<ModificarProveidorPreuEspecialRes>> ModificarModelAsync(ProveidorPreuEspecialModel model)
    {
        return await _mediator.Send(_mapper.Map<ModificarProveidorPreuEspecialReq>(model));
    }

    public async Task<Result<EliminarProveidorPreuEspecialRes>> EliminarModelAsync(ProveidorPreuEspecialModel model)
    {
        // Delete takes the company from the session but the Proveidor, article and NumReg from the
        // model, so all three must be set on it.
        return await _mediator.Send(new EliminarProveidorPreuEspecialReq
        {
            CodiEmpresa = sessioDto.CodiEmpresa,
            CodiProveidor = model.CodiProveidor,
            CodiArticle = model.CodiArticle,
            NumReg = model.NumReg
        });
    }


    public async Task<IEnumerable<ArticleMinimalRes>> ArticleCmbDataAsync()
    {
        // The article list is scoped to the session company and uses a non-cancellable token.
        return await _obtenirArticlesSvc.GetArticlesPerEmpresaMinimalAsync(sessioDto.CodiEmpresa, new CancellationToken());
    }



    /// <summary>
    /// Nothing to release; the injected services are not disposed here.
    /// </summary>
    public void Dispose()
    {
    }
}
