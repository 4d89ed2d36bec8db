/*
 * Loads one special supplier price row by company, supplier, article and record number, and
 * returns it as a model with its Id cleared, as the starting data for a copy. Handle sends the
 * request through the base ExecuteHandlerAsync with ReadCommitted isolation and the
 * MainHandleAsync delegate set in the constructor. That delegate does the lookup and the mapping.
 */
using System;
using System.Data;
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Application.Features.ProveidorPreusEspecialFeatures.Specifications;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Queries;

public class ObtenirProveidorPreuEspecialClonarReqHandler : SingleReqHandlerBase<ObtenirProveidorPreuEspecialClonarReq, ProveidorPreuEspecialModel>, IRequestHandler<ObtenirProveidorPreuEspecialClonarReq, Result<ProveidorPreuEspecialModel>>
{
    private Microsoft.Extensions.Logging.ILogger<ObtenirProveidorPreuEspecialClonarReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IMapper _mapper;


    /// <summary>
    /// A null dependency throws at construction. MainHandleDelegate must be assigned here, because
    /// Handle passes it to ExecuteHandlerAsync.
    /// </summary>
    public ObtenirProveidorPreuEspecialClonarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                                     IStringLocalizer<ProveidorsTranslation> trad,
                                     Microsoft.Extensions.Logging.ILogger<ObtenirProveidorPreuEspecialClonarReqHandler> logger,
                                     IMapper mapper)
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ObtenirProveidorPreuEspecialClonarReqHandler";
    }


    public async Task<Result<ProveidorPreuEspecialModel>> Handle(ObtenirProveidorPreuEspecialClonarReq req,
                                           CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }


    public async Task<Result<ProveidorPreuEspecialModel>> MainHandleAsync(ObtenirProveidorPreuEspecialClonarReq req,
                                                       IDbCtxWrapper ctx,
                                                       ITxWrapper tx,
                                                       CancellationToken cancellationToken)
    {
        ProveidorPreuEspecialModel? model = null;

        // FirstOrDefaultAsync yields null when no row satisfies the four-key specification, and
        // the cancellation token reaches the query.
        var proveidorPreuEspecial = await ctx.Set<ProveidorPreuEspecial>().Where(new GetProveidorPreuEspecialSpc(req.CodiEmpresa, req.CodiProveidor, req.CodiArticle, req.NumReg).ToExpression()).FirstOrDefaultAsync(cancellationToken);

        if (proveidorPreuEspecial is not null)
        {
            model = _mapper.Map<ProveidorPreuEspecialModel>(proveidorPreuEspecial);
            // The Id is reset to Guid.Empty so the copy is not tied to the source row's
            // identifier. The other values stay as read.
            model.Id = Guid.Empty;
        }

        // When nothing matched, model is still null and is passed to SuccedResponseAsync as is. A
        // missing row is not turned into a failure response here.
        return await SuccedResponseAsync(model);
    }

    /// <summary>
    /// Turns a database result code into a localized message by mapping it to a translation key
    /// through DbResultsMap.
    /// </summary>
    public override string GetTranslation(int dbResult)
    {
        return _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];
    }

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }

}
