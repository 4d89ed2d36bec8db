/*
 * Loads one special supplier price row by company, supplier, article and record number and returns
 * it mapped to a model for editing. Handle hands the request to the base ExecuteHandlerAsync with
 * ReadCommitted isolation and the MainHandleAsync delegate, which does the lookup.
 */
using System;
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ProveidorPreusEspecialFeatures.Specifications;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using Microsoft.Extensions.Localization;
using AutoMapper;
using MyApp.Application.Infrastructure.DbMessages;

namespace MyApp.Proveidors.StdFormPlugin.Queries;

public class ObtenirProveidorPreuEspecialModificarReqHandler : SingleReqHandlerBase<ObtenirProveidorPreuEspecialModificarReq, ProveidorPreuEspecialModel>, IRequestHandler<ObtenirProveidorPreuEspecialModificarReq, Result<ProveidorPreuEspecialModel>>
{
    private ILogger<ObtenirProveidorPreuEspecialModificarReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IMapper _mapper;


    /// <summary>
    /// A null dependency throws at construction. MainHandleDelegate must be assigned here, because
    /// Handle forwards it to ExecuteHandlerAsync.
    /// </summary>
    public ObtenirProveidorPreuEspecialModificarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                                     IStringLocalizer<ProveidorsTranslation> trad,
                                     ILogger<ObtenirProveidorPreuEspecialModificarReqHandler> logger,
                                     IMapper mapper)
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ObtenirProveidorPreuEspecialModificarReqHandler";
    }


    public async Task<Result<ProveidorPreuEspecialModel>> Handle(ObtenirProveidorPreuEspecialModificarReq req,
                                           CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }


    public async Task<Result<ProveidorPreuEspecialModel>> MainHandleAsync(ObtenirProveidorPreuEspecialModificarReq req,
                                                       IDbCtxWrapper ctx,
                                                       ITxWrapper tx,
                                                       CancellationToken cancellationToken)
    {
        ProveidorPreuEspecialModel? model = null;

        // Uses the same four-key specification as the clone query. FirstOrDefaultAsync returns
        // null when no row matches.
        var proveidorPreuEspecial = await ctx.Set<ProveidorPreuEspecial>().Where(new GetProveidorPreuEspecialSpc(req.CodiEmpresa, req.CodiProveidor, req.CodiArticle, req.NumReg).ToExpression()).FirstOrDefaultAsync(cancellationToken);

        if (proveidorPreuEspecial is not null)
        {
            // Unlike the clone handler, nothing is reset after mapping, so the model keeps
            // whatever the map copied from the row, Id included.
            model = _mapper.Map<ProveidorPreuEspecialModel>(proveidorPreuEspecial);
        }

        // A missing row leaves model null, and it still goes through SuccedResponseAsync rather
        // than a failure response.
        return await SuccedResponseAsync(model);
    }

    /// <summary>
    /// Maps the numeric database result to a translation key through DbResultsMap, then looks up
    /// the localized text.
    /// </summary>
    public override string GetTranslation(int dbResult)
    {
        return _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];
    }

    /// <summary>
    /// Sends the exception and message to this handler's injected logger.
    /// </summary>
    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }

}
