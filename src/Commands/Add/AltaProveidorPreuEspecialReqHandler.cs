/*
 * Adds a special price to a supplier inside a read-committed transaction. Handle passes
 * MainHandleAsync to the base ExecuteHandlerAsync, which supplies the db context and the
 * transaction. MainHandleAsync validates the request and loads the supplier. It adds the price
 * through that supplier, saves, and then commits or rolls back depending on the save result. The
 * new record is kept in registre so that the success response can return its id and key fields.
 */
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;
using System.Linq.Expressions;

using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using FluentValidation;
using Dotnetsvcs.DbCtx.Abstractions;
using System.Transactions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace MyApp.Proveidors.StdFormPlugin.Commands.Add;

internal class AltaProveidorPreuEspecialReqHandler
: AltaReqHandlerBase<ProveidorPreuEspecial, AltaProveidorPreuEspecialReq, AltaProveidorPreuEspecialRes>,
    IRequestHandler<AltaProveidorPreuEspecialReq, Result<AltaProveidorPreuEspecialRes>>
{
    /// <summary>
    /// MainHandleAsync assigns this before the save, and CreateSuccedResponse reads it. While it is
    /// null, the response falls back to Guid.Empty, zero codes and an empty article code.
    /// </summary>
    ProveidorPreuEspecial? registre= null;

    private ILogger<AltaProveidorPreuEspecialReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IValidator<AltaProveidorPreuEspecialReq> _validator;
                
    public AltaProveidorPreuEspecialReqHandler
    (
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ProveidorsTranslation> trad,
        ILogger<AltaProveidorPreuEspecialReqHandler> logger,
        IValidator<AltaProveidorPreuEspecialReq> validator
    )
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        // Handle passes this delegate on to ExecuteHandlerAsync, so this assignment is what routes
        // each request into MainHandleAsync.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(AltaProveidorPreuEspecialReqHandler);
    }

    public async Task<Result<AltaProveidorPreuEspecialRes>> Handle(AltaProveidorPreuEspecialReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<AltaProveidorPreuEspecialRes>> MainHandleAsync(AltaProveidorPreuEspecialReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult= await _validator.ValidateAsync(req);
        if(!validationResult.IsValid) {
            return await FailedResponseAsync(-1);
        }

        var proveidor= await ctx.FindAsync<Domain.Entities.Proveidor>(req.CodiEmpresa,req.CodiProveidor);
        
        // When no supplier matches, nothing has been changed, and this early return neither
        // commits nor rolls back here.
        if(proveidor is null)
            return await FailedResponseAsync(DbIResult);

        registre= CreaPreuEspecial(proveidor, req);

        DbIResult= await ctx.SaveChangesAsync(cancellationToken);

        // The commit is issued only after the save result passes IsDbSuccess; any other result
        // rolls back.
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
    /// The record is added through the supplier rather than directly on the context. Guid.NewGuid()
    /// gives every new price its own id, and the request fields are passed by position, so their
    /// order must match the parameters of AfegirPreuEspecial.
    /// </summary>
    private ProveidorPreuEspecial CreaPreuEspecial(Domain.Entities.Proveidor proveidor, AltaProveidorPreuEspecialReq cmd)
        => proveidor.AfegirPreuEspecial(Guid.NewGuid(), cmd.CodiArticle, cmd.ArticleProveidor, cmd.Preu, cmd.DteUnit, cmd.PorDte1, cmd.PorDte2, cmd.DataIni, cmd.DataFin);

    /// <summary>
    /// ResultCode 1 marks success, and the keys are copied from registre. For example, a record for
    /// company 1, supplier 20, article A1 and NumReg 3 returns exactly those four values in
    /// PkeysReq.
    /// </summary>
    public override AltaProveidorPreuEspecialRes CreateSuccedResponse(string message)
        => new AltaProveidorPreuEspecialRes{
            ResultCode= 1, 
            ResultMessage= message,
            Id= registre != null ? registre.Id : Guid.Empty,
            PkeysReq= new ProveidorPreuEspecialPkeysReq { CodiEmpresa= registre != null ? registre.CodiEmpresa : 0,CodiProveidor= registre != null ? registre.CodiProveidor : 0, CodiArticle= registre != null ? registre.CodiArticle : "", NumReg= registre != null ? registre.NumReg : 0}
        };

    public override AltaProveidorPreuEspecialRes CreateFailedResponse(string message)
    => new AltaProveidorPreuEspecialRes {ResultCode= DbIResult, ResultMessage= message};

    /// <summary>
    /// Maps the db result code to a resource key, then looks that key up in the supplier
    /// translations. A key with no translation comes back as the key itself.
    /// </summary>
    public override string GetTranslation(int dbResult)
    => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    => _logger.LogError(ex, message);

    /// <summary>
    /// Standard dispose pattern: Dispose(true) runs the managed cleanup branch, and
    /// SuppressFinalize tells the runtime not to finalize this object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
        }
    }
}
