/*
 * Updates a supplier's data inside a read-committed transaction. Handle passes MainHandleAsync
 * through the base ExecuteHandlerAsync. That method validates the request and loads the supplier
 * by company and supplier code. It copies the request's values onto the supplier through
 * ModificarProveidor and saves. It commits or rolls back depending on the save result. Responses
 * carry a result code and a translated message.
 */
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Components;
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

namespace MyApp.Proveidors.StdFormPlugin.Commands.Edit;

internal class ModificarProveidorReqHandler
: ModificarReqHandlerBase<Proveidor, ModificarProveidorReq, ModificarProveidorRes>,
    IRequestHandler<ModificarProveidorReq, Result<ModificarProveidorRes>>
{
    private ILogger<ModificarProveidorReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IValidator<ModificarProveidorReq> _validator;
                
    public ModificarProveidorReqHandler
    (
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        ILogger<ModificarProveidorReqHandler> logger,
        IStringLocalizer<ProveidorsTranslation> trad,
        IValidator<ModificarProveidorReq> validator
    )
        : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");
        MainHandleDelegate = MainHandleAsync;
        // The base uses this value; nameof ties it to the class name.
        MethodInvoker = nameof(ModificarProveidorReqHandler);
    }

    public async Task<Result<ModificarProveidorRes>> Handle(ModificarProveidorReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, System.Data.IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

        
    public async Task<Result<ModificarProveidorRes>> MainHandleAsync(ModificarProveidorReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
    {
        var validationResult= await _validator.ValidateAsync(req);
        if(!validationResult.IsValid) {
            return await FailedResponseAsync(-1);
        }

        var proveidor= await ctx.FindAsync<Proveidor>(req.CodiEmpresa,req.CodiProveidor);

        // When nothing matches the keys, no field is changed and no save is attempted.
        if(proveidor is null)
            return await FailedResponseAsync(DbIResult);

        // The keys themselves are not passed, so the lookup alone fixes which supplier is changed.
        ModificarProveidor(proveidor, req);
        
        // The save result is kept in DbIResult, so a failed response reports that same code.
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
    /// 42 values are passed by position to the supplier's ModificarProveidor. Many share a type, so
    /// swapping two arguments would still compile while writing values into the wrong fields; keep
    /// this order matched to the method's parameters.
    /// </summary>
    private void ModificarProveidor(Domain.Entities.Proveidor proveidor, ModificarProveidorReq cmd)
        => proveidor.ModificarProveidor(cmd.NomFiscal, cmd.RaoSocial, cmd.Adreca, cmd.CodiPais, cmd.Cpost, cmd.Poblacio, cmd.Provincia, cmd.Cif, cmd.Telefon, cmd.Fax, cmd.PersCont, cmd.Email, cmd.CodiCompte, cmd.CodiFormaPago, cmd.DiaFixe1, cmd.DiaFixe2, cmd.CodiPaisBanc, cmd.Iban, cmd.CodiBanc, cmd.Sucursal, cmd.DigCtrl, cmd.NumCompta, cmd.DirBanc, cmd.PobBanc, cmd.BancE, cmd.NomBancE, cmd.Ports, cmd.ObsPorts, cmd.CodiCreditor, cmd.DteEspec, cmd.DtePpago, cmd.RetIrpf, cmd.Financiacio, cmd.CodiModalitatIva, cmd.CodiMonedaFac, cmd.CodiIdioma, cmd.CodiBancEmpresa, cmd.Actiu, cmd.Observacio, cmd.DhAlta, cmd.BicSepa, cmd.CodiProveidorClasse);


    public override ModificarProveidorRes CreateSuccedResponse(string message)
    => new ModificarProveidorRes{ResultCode= 1, ResultMessage= message};

    /// <summary>
    /// ResultCode is read from DbIResult at the moment this response is built.
    /// </summary>
    public override ModificarProveidorRes CreateFailedResponse(string message)
    => new ModificarProveidorRes {ResultCode= DbIResult, ResultMessage= message};

    public override string GetTranslation(int dbResult)
    => _myTrad.GetString(DbResultsMap.GetDbMessageMap(dbResult));

    /// <summary>
    /// The exception and message go straight to the ILogger given to the constructor.
    /// </summary>
    public override void LogError(Exception ex, string message)
    => _logger.LogError(ex, message);
}
