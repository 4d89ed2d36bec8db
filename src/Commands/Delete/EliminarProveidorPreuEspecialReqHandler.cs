/*
 * Removes one special price from a supplier inside a read-committed transaction. The base
 * ExecuteHandlerAsync runs MainHandleAsync, which the constructor sets as MainHandleDelegate, with
 * a db context and a transaction. After validation, the supplier is loaded by company and supplier
 * code, and the price is removed through the supplier. The save result then decides between commit
 * and rollback. Responses carry only a result code and a translated message.
 */
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using FluentValidation;
using Dotnetsvcs.DbCtx.Abstractions;
using System.Transactions;
using MyApp.Proveidors.StdFormPlugin.Components;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace MyApp.Proveidors.StdFormPlugin.Commands.Delete;

internal class EliminarProveidorPreuEspecialReqHandler
: EliminarReqHandlerBase<
    Domain.Entities.ProveidorPreuEspecial,
    EliminarProveidorPreuEspecialReq,
    EliminarProveidorPreuEspecialRes>,
    IRequestHandler<EliminarProveidorPreuEspecialReq, Common.Wrapper.Result<EliminarProveidorPreuEspecialRes>>
{
    Domain.Entities.OfertaVenta? registre= null;
    
    private ILogger<EliminarProveidorPreuEspecialReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IValidator<EliminarProveidorPreuEspecialReq> _validator;
                
    public EliminarProveidorPreuEspecialReqHandler
    (
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        ILogger<EliminarProveidorPreuEspecialReqHandler> logger,
        IStringLocalizer<ProveidorsTranslation> trad,
        IValidator<EliminarProveidorPreuEspecialReq> validator
    )
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        // Handle hands MainHandleDelegate to the base, so this line decides which method does the
        // work.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(EliminarProveidorPreuEspecialReqHandler);
    }

    public async Task<Common.Wrapper.Result<EliminarProveidorPreuEspecialRes>> Handle(EliminarProveidorPreuEspecialReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

        
    public async Task<Common.Wrapper.Result<EliminarProveidorPreuEspecialRes>> MainHandleAsync(EliminarProveidorPreuEspecialReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult= await _validator.ValidateAsync(req);
        if(!validationResult.IsValid) {
            // Code -1 marks a request the validator rejected, before the database is touched.
            return await FailedResponseAsync(-1);
        }

        var proveidor= await ctx.FindAsync<Domain.Entities.Proveidor>(req.CodiEmpresa,req.CodiProveidor);

        // A missing supplier ends the request here without a commit or rollback in this method.
        if(proveidor is null)
            return await FailedResponseAsync(DbIResult);


        // The removal goes through the supplier; the article code and NumReg together pick which
        // of its special prices is removed.
        proveidor.EliminarPreuEspecial(req.CodiArticle,req.NumReg);

        // Nothing reaches the database until this save, and IsDbSuccess applied to its result
        // chooses between commit and rollback.
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);

        if(IsDbSuccess(DbIResult)) {
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }
        else {
            await tx.RollbackAsync();
            return await FailedResponseAsync(DbIResult);
        }
    }

    /// <summary>
    /// A deletion reports ResultCode 1 on success and returns no key fields.
    /// </summary>
    public override EliminarProveidorPreuEspecialRes CreateSuccedResponse(string message)
    => new EliminarProveidorPreuEspecialRes{ResultCode= 1, ResultMessage= message};

    /// <summary>
    /// The code is read from DbIResult as it stands when this response is built.
    /// </summary>
    public override EliminarProveidorPreuEspecialRes CreateFailedResponse(string message)
    => new EliminarProveidorPreuEspecialRes {ResultCode= DbIResult, ResultMessage= message};

    public override string GetTranslation(int dbResult)
    => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    /// <summary>
    /// The message is handed to the logger as a message template, together with the exception.
    /// </summary>
    public override void LogError(Exception ex, string message)
    => _logger.LogError(ex, message);
}
