/*
 * Builds a query of one supplier's special prices within a company, projected to tabular rows and
 * sorted by record number, then article code. The query is only composed and returned as an
 * IQueryable, so it runs when the caller enumerates it. Handle passes the request to the base
 * ExecuteHandlerAsync with ReadCommitted isolation and the MainHandleAsync delegate.
 */
using System;
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ProveidorPreusEspecialFeatures.Specifications;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using Dotnetsvcs.Svc.Abstractions;
using MyApp.Proveidors.StdFormPlugin.Data.Projections;

namespace MyApp.Proveidors.StdFormPlugin.Queries;

public class ObtenirProveidorPreusEspecialsTabularReqHandler : QueryableReqHandlerBase<ObtenirProveidorPreusEspecialsTabularReq, ObtenirProveidorPreuEspecialTabularRes>, IRequestHandler<ObtenirProveidorPreusEspecialsTabularReq, Result<IQueryable<ObtenirProveidorPreuEspecialTabularRes>>>
{
    private ILogger<ObtenirProveidorPreusEspecialsTabularReqHandler> _logger;
    /// <summary>
    /// Factory for the projection that converts price rows into tabular result rows.
    /// </summary>
    private IProjectionFactory<IProveidorPreuEspecialTabularProj> _projection;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;

    /// <summary>
    /// Throws on any null dependency and sets MainHandleDelegate, which Handle forwards to the base
    /// executor.
    /// </summary>
    public ObtenirProveidorPreusEspecialsTabularReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                                     IStringLocalizer<ProveidorsTranslation> trad,
                                     IProjectionFactory<IProveidorPreuEspecialTabularProj> projection,
                                     ILogger<ObtenirProveidorPreusEspecialsTabularReqHandler> logger)
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _projection = projection ?? throw new ArgumentNullException("Projection not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ObtenirProveidorPreusEspecialsTabularReqHandler";
    }


    public async Task<Result<IQueryable<ObtenirProveidorPreuEspecialTabularRes>>> Handle(ObtenirProveidorPreusEspecialsTabularReq req,
                                           CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }


    public async Task<Result<IQueryable<ObtenirProveidorPreuEspecialTabularRes>>> MainHandleAsync(ObtenirProveidorPreusEspecialsTabularReq req,
                                                       IDbCtxWrapper ctx,
                                                       ITxWrapper tx,
                                                       CancellationToken cancellationToken)
    {
        // A new projection is created on each call, and its selector expression is built from the
        // given context.
        var projection = _projection.Create();
        var projectionExpr = await projection.GetToDtoDataAsync(ctx);

        // Filters by company and supplier, selects with the projection and casts to the result
        // type, which assumes the projection yields that type. For example, rows with record
        // numbers 2, 1, 1 and article codes X, Z, Y sort as 1/Y, 1/Z, 2/X.
        var result = ctx.SetAsNoTracking<ProveidorPreuEspecial>()
                        .Where(new GetPreusEspecialsProveidorSpc(req.CodiEmpresa, req.CodiProveidor).ToExpression())
                        .Select(projectionExpr)
                        .Cast<ObtenirProveidorPreuEspecialTabularRes>()
                        .OrderBy(c => c.NumReg).ThenBy(c => c.CodiArticle);


        // No branch here produces a failure. The composed query is always passed to
        // SuccedResponseAsync, even if it will match no rows.
        return await SuccedResponseAsync(result);
    }

    /// <summary>
    /// Turns a database result code into localized text through the DbResultsMap translation key.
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
