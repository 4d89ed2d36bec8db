/*
 * Deletes a whole supplier inside a read-committed transaction. Handle sends the request through
 * the base ExecuteHandlerAsync into MainHandleAsync. MainHandleAsync validates the request, finds
 * the supplier by company and supplier code, marks it for removal, and saves. It commits when
 * IsDbSuccess accepts the save result and rolls back otherwise. Both responses carry a result code
 * and a message.
 */
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;

using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using FluentValidation;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;
using Dotnetsvcs.DbCtx.Abstractions;
using System.Transactions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace MyApp.Proveidors.StdFormPlugin.Commands.Delete;

internal class EliminarProveidorReqHandler
: EliminarReqHandlerBase<OfertaVenta, EliminarProveidorReq, EliminarProveidorRes>,
    IRequestHandler<EliminarProveidorReq, Result<EliminarProveidorRes>>
{
    private ILogger<EliminarProveidorReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IValidator<EliminarProveidorReq> _validator;
                
    public EliminarProveidorReqHandler
    (
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        ILogger<EliminarProveidorReqHandler> logger,
        IStringLocalizer<ProveidorsTranslation> trad,
        IValidator<EliminarProveidorReq> validator
    )
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        // Without this assignment, Handle would pass no work method to ExecuteHandlerAsync.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(EliminarProveidorReqHandler);
    }

    public async Task<Result<EliminarProveidorRes>> Handle(EliminarProveidorReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

        
    public async Task<Result<EliminarProveidorRes>> MainHandleAsync(EliminarProveidorReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult= await _validator.ValidateAsync(req);
        if(!validationResult.IsValid) {
            return await FailedResponseAsync(-1);
        }

        // The supplier is looked up by company code and supplier code, in that order.
        var proveidor= await ctx.FindAsync<Domain.Entities.Proveidor>(req.CodiEmpresa, req.CodiProveidor);

        if(proveidor is null)
            return await FailedResponseAsync(DbIResult);

        // Remove only marks the supplier for deletion; the row is deleted when SaveChangesAsync
        // runs on the next line.
        ctx.Remove<Proveidor>(proveidor); 
        
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);

        // The transaction is committed here, not by the caller, and only after a successful save.
        if(IsDbSuccess(DbIResult)) {
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }
        else {
            await tx.RollbackAsync();
            return await FailedResponseAsync(DbIResult);
        }
    }

    public override EliminarProveidorRes CreateSuccedResponse(string message)
    => new EliminarProveidorRes{ResultCode= 1, ResultMessage= message};

    /// <summary>
    /// ResultCode takes whatever DbIResult holds when the failed response is built.
    /// </summary>
    public override EliminarProveidorRes CreateFailedResponse(string message)
    => new EliminarProveidorRes {ResultCode= DbIResult, ResultMessage= message};

    /// <summary>
    /// The db result code becomes a resource key, and the localizer returns its translation, or the
    /// key itself when none exists.
    /// </summary>
    public override string GetTranslation(int dbResult)
    => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    /// <summary>
    /// Forwards to ILogger, which treats the message as a template, so braces in it are read as
    /// placeholders.
    /// </summary>
    public override void LogError(Exception ex, string message)
    => _logger.LogError(ex, message);
}
