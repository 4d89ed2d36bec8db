/*
 * Builds a query of the special supplier prices for one article, projected to tab rows and sorted
 * by supplier code, then record number. The article is first found by its Id to get its
 * CodiArticle, because the price rows are filtered by company and article code. An unknown Id ends
 * in a failed result. The query is returned unexecuted as an IQueryable, so it runs when the
 * caller enumerates it.
 */
using System;
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.ArticleFeatures.Specifications;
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

public class ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReqHandler : QueryableReqHandlerBase<ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq, ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>, IRequestHandler<ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq, Result<IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>>>
{
    private ILogger<ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReqHandler> _logger;
    /// <summary>
    /// Factory for the projection that turns price rows into tab result rows. A new projection is
    /// created on each call.
    /// </summary>
    private IProjectionFactory<IProveidorPreuEspecialsPerArticleFormTabTabularProj> _projection;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;

    /// <summary>
    /// A null dependency throws here, and MainHandleDelegate is set before Handle can pass it on.
    /// </summary>
    public ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
                                     IStringLocalizer<ProveidorsTranslation> trad,
                                     IProjectionFactory<IProveidorPreuEspecialsPerArticleFormTabTabularProj> projection,
                                     ILogger<ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReqHandler> logger)
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _projection = projection ?? throw new ArgumentNullException("Projection not injected!");
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = "ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReqHandler";
    }


    public async Task<Result<IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>>> Handle(ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq req,
                                           CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }


    public async Task<Result<IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>>> MainHandleAsync(ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq req,
                                                       IDbCtxWrapper ctx,
                                                       ITxWrapper tx,
                                                       CancellationToken cancellationToken)
    {
        // The selector expression is built from the current context, so it is requested again on
        // each call.
        var projection = _projection.Create();
        var projectionExpr = await projection.GetToDtoDataAsync(ctx);

        // This lookup runs at once, untracked and without the cancellation token. Only CodiArticle
        // is used from its result.
        var article = ctx.SetAsNoTracking<Article>().Where(new GetArticlePerIdSpc(req.IdArticle).ToExpression()).FirstOrDefault();
        // With no matching article, this returns the failed result for code -2 and builds no price
        // query.
        if (article == null) return await FailedResponseAsync(-2);

        // Nothing runs yet, because Where, Select, Cast and the ordering only compose the query.
        // Cast assumes the projected objects are of the tab result type. For example, rows with
        // supplier codes B, A, A and record numbers 1, 2, 1 come out as A/1, A/2, B/1.
        var result = ctx.SetAsNoTracking<ProveidorPreuEspecial>()
                        .Where(new GetProveidorPreusEspecialsPerArticleSpc(req.CodiEmpresa, article.CodiArticle).ToExpression())
                        .Select(projectionExpr)
                        .Cast<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>()
                        .OrderBy(c => c.CodiProveidor).ThenBy(c => c.NumReg);


        return await SuccedResponseAsync(result);
    }

    /// <summary>
    /// Maps the database result code to a translation key with DbResultsMap and returns the
    /// localized text.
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
