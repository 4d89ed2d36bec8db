/*
 * Changes an existing special price of a supplier inside a read-committed transaction.
 * MainHandleAsync, reached through Handle and the base ExecuteHandlerAsync, validates the request
 * and loads the supplier. It edits the price through that supplier and saves. It commits or rolls
 * back depending on the save result. Success returns ResultCode 1, and failures return DbIResult
 * with a translated message.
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
using Dotnetsvcs.DbCtx.Abstractions.Transactions;

namespace MyApp.Proveidors.StdFormPlugin.Commands.Edit;

internal class ModificarProveidorPreuEspecialReqHandler
: ModificarReqHandlerBase<
    Domain.Entities.ProveidorPreuEspecial, 
    ModificarProveidorPreuEspecialReq, 
    ModificarProveidorPreuEspecialRes>,
    IRequestHandler<ModificarProveidorPreuEspecialReq, Common.Wrapper.Result<ModificarProveidorPreuEspecialRes>>
{
    private ILogger<ModificarProveidorPreuEspecialReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IValidator<ModificarProveidorPreuEspecialReq> _validator;
                
    public ModificarProveidorPreuEspecialReqHandler
    (
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        ILogger<ModificarProveidorPreuEspecialReqHandler> logger,
        IStringLocalizer<ProveidorsTranslation> trad,
        IValidator<ModificarProveidorPreuEspecialReq> validator
    )
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        MainHandleDelegate = MainHandleAsync;
        // nameof keeps this string in step if the class is renamed.
        MethodInvoker = nameof(ModificarProveidorPreuEspecialReqHandler);
    }

    public async Task<Common.Wrapper.Result<ModificarProveidorPreuEspecialRes>> Handle(ModificarProveidorPreuEspecialReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

        
    public async Task<Common.Wrapper.Result<ModificarProveidorPreuEspecialRes>> MainHandleAsync(ModificarProveidorPreuEspecialReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult= await _validator.ValidateAsync(req);
        if(!validationResult.IsValid) {
            // Validation failures end with code -1, and no lookup or change happens.
            return await FailedResponseAsync(-1);
        }

        var proveidor= await ctx.FindAsync<Domain.Entities.Proveidor>(req.CodiEmpresa,req.CodiProveidor);

        // Without a supplier, the price cannot be reached, so the handler returns before any
        // change.
        if(proveidor is null)
            return await FailedResponseAsync(DbIResult);

        // The edit changes the tracked supplier in memory only; the save below is what writes it.
        ModificarPreuEspecial(proveidor, req);
        
        DbIResult = await ctx.SaveChangesAsync(cancellationToken);

        // If IsDbSuccess rejects the save result, the changes are rolled back instead of
        // committed.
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
    /// Success carries ResultCode 1 and the translated message, but no key fields.
    /// </summary>
    public override ModificarProveidorPreuEspecialRes CreateSuccedResponse(string message)
    => new ModificarProveidorPreuEspecialRes{ResultCode= 1, ResultMessage= message};

    public override ModificarProveidorPreuEspecialRes CreateFailedResponse(string message)
    => new ModificarProveidorPreuEspecialRes {ResultCode= DbIResult, ResultMessage= message};

    public override string GetTranslation(int dbResult)
    => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    public override void LogError(Exception ex, string message)
    => _logger.LogError(ex, message);

    /// <summary>
    /// CodiArticle and NumReg select the record, and the remaining request fields are the new
    /// values. They are passed by position to the supplier's ModificarPreuEspecial, so their order
    /// must match its parameters, and the record it gives back is returned.
    /// </summary>
    private Domain.Entities.ProveidorPreuEspecial ModificarPreuEspecial(Domain.Entities.Proveidor proveidor, ModificarProveidorPreuEspecialReq cmd)
    { return proveidor.ModificarPreuEspecial(cmd.CodiArticle, cmd.NumReg, cmd.ArticleProveidor, cmd.Preu, cmd.DteUnit, cmd.PorDte1, cmd.PorDte2, cmd.DataIni, cmd.DataFin);  }
}
